/*
 * Animates a falling, spinning star. After a random delay of 0 to 4 whole seconds, it starts
 * dropping from a random point above the top of the screen, and once it passes below the bottom
 * edge it respawns above the top. It spins at 60 degrees per second from the first frame, even
 * before it starts falling.
 */
using UnityEngine;


public class UIStar : MonoBehaviour {
	public Vector3 startPoint;
	public float moveSpeed = 15;
	public float endY;
	
	private float roSpeed = -60;
	
	private bool lockShow = false;
	private float height;
	
	void Start () 
	{
		int delay = Random.Range(0,5);
		Invoke("startShow",delay);
	}
	
	void Update () 
	{
		if(lockShow)
		{
			if(transform.localPosition.y<endY)
			{
				resetPos();
			}
			else
			{
				// Falls at moveSpeed units per second; resetPos raises the speed to 200 on the
				// first spawn.
				transform.localPosition = new Vector3(transform.localPosition.x,transform.localPosition.y-moveSpeed*Time.deltaTime,transform.localPosition.z);
			}
		}
		
		// Subtracting the negative roSpeed increases z by 60 degrees per second.
		transform.localEulerAngles = new Vector3(transform.localEulerAngles.x,transform.localEulerAngles.y,transform.localEulerAngles.z-roSpeed*Time.deltaTime);	

	}
	
	private void resetPos()
	{
		moveSpeed = 200;
		int x = Random.Range(-Screen.width/2,Screen.width/2);
		// Spawn height is half the screen plus half the star's scale plus 0–199 extra; for
		// example, a screen height of 640 and a scale of 40 give y from 340 to 539.
		int y = (int)(Screen.height/2+height+Random.Range(0,200));
		startPoint = new Vector3(x,y,transform.localPosition.z);
		transform.localPosition = startPoint;
	}
	
	private void startShow()
	{
		lockShow = true;
		height = transform.localScale.y/2;
		resetPos();
		// The respawn threshold uses the same half-scale margin, placed below the bottom edge.
		endY = -Screen.height/2-height;
	}
}
