/*
 * Lets touches spin this object about its Y axis when they hit an object named Bodhi. Start adds a
 * gravity-free Rigidbody and a small BoxCollider so raycasts can hit it. A drag adds torque from
 * the horizontal finger motion; Update then brakes the spin by raising angular drag each frame and
 * stops it below 2 rad/s. A short tap either halts a fast spin or calls
 * DressingRoomAction.BodhiRoomAction.
 */
using UnityEngine;

public class TouchView : MonoBehaviour {
	GameObject cameraMain;
	enum TouchState
	{
		TouchBegin,
		TouchEnd,
		TouchMove,
	}
	private float t_beginPos;
	private Vector2 t_endPos;
	TouchState touchState = TouchState.TouchEnd;
	float moveSpeed = 30;
	void Start () {
		gameObject.AddComponent<Rigidbody>();
		rigidbody.useGravity= false;
		gameObject.AddComponent<BoxCollider>();
		gameObject.GetComponent<BoxCollider>().center = new Vector3(0, 0.3f, 0);
		gameObject.GetComponent<BoxCollider>().size = new Vector3(.5f, .5f, .5f);
		cameraMain = GameObject.FindGameObjectWithTag("MainCamera");
	}

	// Update is called once per frame
	void Update () {
		for (int i = 0; i < Input.touchCount; i++) {
			if (Input.GetTouch(i).phase == TouchPhase.Began) {
				// Forgets the last touch on the character, so a touch that misses it is never a tap.
				t_beginPos = float.MaxValue;
				Ray ray = cameraMain.camera.ScreenPointToRay(Input.GetTouch(i).position);

				RaycastHit hit;
				if (Physics.Raycast (ray, out hit))
				{
					if(hit.transform.name == "Bodhi"){
						if(touchState == TouchState.TouchMove){
						}
						t_beginPos = Input.GetTouch(i).position.x;
						touchState = TouchState.TouchBegin;
						
					}
				}
			} else if (Input.GetTouch(i).phase == TouchPhase.Moved){
				Ray ray = cameraMain.camera.ScreenPointToRay(Input.GetTouch(i).position);
				RaycastHit hit;
				if (Physics.Raycast (ray, out hit))
				{
					if(hit.transform.name == "Bodhi")
					{
						// Drag is reset to a low value on each drag step, so braking restarts
						// after every push.
						rigidbody.angularDrag = 0.05f;
						touchState = TouchState.TouchMove;
						// Torque opposes the finger's X motion times 30: a delta of -10 pixels
						// gives a Y torque of 300.
						rigidbody.AddTorque( new Vector3(0,-Input.GetTouch(i).deltaPosition.x * moveSpeed, 0));
					}
				}			
			} else if (Input.GetTouch(i).phase == TouchPhase.Ended) {
				// A release within 35 pixels of where a touch on the character began counts as a
				// tap, not a swipe.
				if(Mathf.Abs(Input.GetTouch(i).position.x - t_beginPos) < 35)
			    {
                    // A tap during a spin faster than 1 rad/s only stops the spin instead of
                    // triggering the action.
                    if (Mathf.Abs(rigidbody.angularVelocity.y) > 1)
					{
						rigidbody.angularVelocity = new Vector3(0,0,0);
						touchState = TouchState.TouchEnd;
					}
					else
					{
                        gameObject.GetComponent<DressingRoomAction>().BodhiRoomAction();
					}
				}
			}
			
		}
		if (touchState == TouchState.TouchMove) {
			// Drag grows by 0.03 each frame while spinning, so the spin slows faster and faster
			// until it drops under the cutoff.
			rigidbody.angularDrag += 0.03f;
			if(Mathf.Abs(rigidbody.angularVelocity.y) < 2)
			{
				rigidbody.angularVelocity = new Vector3(0,0,0);
				touchState = TouchState.TouchEnd;
				rigidbody.angularDrag += 0.05f;
			}
		}
		
		
	}

    /// <summary>
    /// Stops any spin at once and leaves the braking state.
    /// </summary>
    public void BodhiResetVelocity()
    {
        rigidbody.angularVelocity = new Vector3(0,0,0);
        touchState = TouchState.TouchEnd;
    }
}
