/*
 * Ends a run when the object tagged Player passes this marker's x. In level "y0n" it posts
 * FinishedNewPlayerManual and stops the player one second later. Otherwise it posts FinishGameLoop
 * unless the game is already over, lets the camera move for 0.65 s, posts DestroyTheEffect, stops
 * the camera's audio and plays a victory sound. hasEnded keeps the crossing from firing twice.
 */
using UnityEngine;
using System.Collections;

public class EndPoint : MonoBehaviour {
	Transform bodhi;
	bool hasEnded;
	// Use this for initialization
	void Start () {
		bodhi=GameObject.FindGameObjectWithTag("Player").transform;	
		hasEnded=false;
	}
	
	// Update is called once per frame
	void Update () {
		if(bodhi.position.x>transform.position.x&&!hasEnded)
		{
			hasEnded=true;
			if(GlobelMember.LoadedLevel=="y0n")
			{
				NotificationCenter.DefaultCenter.PostNotification(this,"FinishedNewPlayerManual");
                StartCoroutine(StopBodhiMove());
                return;
			}
            else
            {
                if (MainGameControl.IsGameOver == false)
                {
                    NotificationCenter.DefaultCenter.PostNotification(this, "FinishGameLoop");
                }
                //移动镜头
                Camera.main.gameObject.GetComponent<CameraMoveControl>().canMove = true;
                StartCoroutine(StopCameraMove());
                NotificationCenter.DefaultCenter.PostNotification(this, "DestroyTheEffect");
                Camera.mainCamera.GetComponent<AudioSource>().Stop();
                // The one-shot plays at the source's volume, so that volume is set from the sound
                // setting first.
                audio.volume = GlobalManager.instance.playerInfoController.GetSoundVol();
                this.GetComponent<AudioSource>().PlayOneShot(Resources.Load("Audio/SoundEffect/victory")as AudioClip);              
            }
		}
		if(hasEnded)
		{
			// After the end, every frame halts the player once it is 600 or more units past the
			// marker, by zeroing both its velocity and its maxSpeed.
			if(bodhi.position.x-transform.position.x>=600)
			{
				bodhi.GetComponent<Rigidbody>().velocity=new Vector3(0,0,0);
				bodhi.GetComponent<BodhiControl>().maxSpeed=0;
			}
		}
	}

    IEnumerator StopCameraMove()
    {
        yield return new WaitForSeconds(0.65f);
        Camera.main.gameObject.GetComponent<CameraMoveControl>().canMove = false;
    }

    IEnumerator StopBodhiMove()
    {
        yield return new WaitForSeconds(1.0f);
        bodhi.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
        bodhi.GetComponent<BodhiControl>().maxSpeed = 0;
    }

    void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.white;
        Gizmos.DrawWireSphere(transform.position, 10);
    }
}
