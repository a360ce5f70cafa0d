/*
 * Follows the player 100 units ahead on x, and on y only outside the band between fallLimited and
 * jumpLimited. NotificationCenter messages for start, game over, finish, pause, resume and
 * slow-down switch following on or off. In endless mode it tracks the first Player-tagged object
 * that is not AI; otherwise it tracks the object named Bodhi. While paused or slowed, it eases
 * toward an offset from the player captured at pause time.
 */
using UnityEngine;

public class CameraMoveControl : MonoBehaviour {
	public Transform bodhi;
	public Transform taget;

	public float jumpLimited;
	public float fallLimited;
	private float startY;
	private float startZ;
	public bool canMove;

	private bool isPause=false;
	private Vector3 pauseTargetPos;

	public bool reliveMove = false;
	
	// Use this for initialization
	void Start () {

		gameObject.AddComponent<CameraFadeOut>();

		NotificationCenter.DefaultCenter.AddObserver(this,"StartGame");
		NotificationCenter.DefaultCenter.AddObserver(this,"GameOver");

		NotificationCenter.DefaultCenter.AddObserver(this,"GamePause");
		NotificationCenter.DefaultCenter.AddObserver(this,"GameResume");
		NotificationCenter.DefaultCenter.AddObserver(this,"SlowDown");
		NotificationCenter.DefaultCenter.AddObserver(this,"SlowDownBack");

		NotificationCenter.DefaultCenter.AddObserver(this,"FinishGameLoop");

		if(GameObject.Find("MainGameControl").GetComponent<MainGameControl>().IsEndless()){

			GameObject[] bodhis = GameObject.FindGameObjectsWithTag("Player");
			foreach(GameObject bodhi in bodhis){
				if(!bodhi.GetComponent<NewFingerControl>().isAI){
					this.bodhi=bodhi.transform;
					break;
				}
			}
		}else{
			bodhi=GameObject.Find ("Bodhi").transform;
		}


		taget=bodhi;

		startY=transform.position.y;
		startZ=transform.position.z;
		canMove=true;
	}
	void GameOver(){
		canMove=false;
	}

	void FinishGameLoop(){
		canMove=false;
	}
	
	// Update is called once per frame
	void LateUpdate () {

		if(isPause==false){
			float cameraX = 0;
			float cameraY =startY; 
			if(canMove){
				// In the four riding states the camera follows the root of the player's hierarchy
				// instead of the player's own transform.
				switch(bodhi.GetComponent<BodhiControl>().theRunState){
				case bodhiRunState.ostrich:
					taget=bodhi.root;
					break;
				case bodhiRunState.rabbit:
					taget=bodhi.root;
					break;
				case bodhiRunState.motorcycle:
					taget=bodhi.root;
					break;
				case bodhiRunState.skateboard:
					taget=bodhi.root;
					break; 
				default:
					taget=bodhi;
					break;
				}
				cameraX = taget.position.x+100;
				
				// Above jumpLimited the camera rises by the excess, e.g. limit 100 and target y
				// 130 give startY+30. At or below fallLimited it keeps startY, unless the camera
				// is already below 38.8, in which case it is held at 38.8.
				if(taget.position.y>fallLimited&&taget.position.y<jumpLimited)
				{
					cameraY=startY;
				}else if(taget.position.y>=jumpLimited){
					cameraY=startY+(taget.position.y-jumpLimited);
				}else if(taget.position.y<=fallLimited&&transform.position.y>38.8f){
					
				}else if(taget.position.y<=fallLimited&&transform.position.y<38.8f){
					cameraY=38.8f;
				}
			
				// Away from startZ the move uses Lerp with factor deltaTime*200, which is clamped
				// to 1 for any frame longer than 0.005 s.
				if(transform.position.z==startZ){
					transform.position=new Vector3(cameraX,cameraY,startZ);
				}else{
					transform.position = Vector3.Lerp(transform.position,new Vector3(cameraX,cameraY,startZ),Time.deltaTime*200); 
				}
			}
		}else{
			// The pause ease only runs while the captured target is above y 0 and the camera is
			// above y 100.
			if(pauseTargetPos.y>0){
				if(transform.position.y>100){
				transform.position = Vector3.Lerp(transform.position,pauseTargetPos,Time.fixedDeltaTime*5);
				}
			}
		}

		// In levels whose name starts with "c", the camera height is capped at 400 whether or not
		// it is paused.
		if(GlobelMember.LoadedLevel.Substring(0,1)=="c"){
			if(transform.position.y > 400){
				transform.position = new Vector3(transform.position.x,400,transform.position.z);
			}
		}
	
	}
	void StartGame(){
		canMove=true;
	}

	void GamePause(){
		isPause=true;
		// The pause view is captured once at pause time, at offset (90, 138, -455) from the
		// player.
		pauseTargetPos = bodhi.position+new Vector3(90,138,-455);
	}
	void GameResume(){
		isPause=false;
	}

	/// <summary>
	/// Slow-down reuses the pause camera behaviour.
	/// </summary>
	void SlowDown(){
		GamePause();
	}
	void SlowDownBack(){
		GameResume();
	}
}
