using UnityEngine;

public class CoinRotate : MonoBehaviour {

    int count;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
        count ++;
        // Rotates only every third frame with a frame-time step, so the actual speed is about 150
        // degrees per second.
        if((count % 3 == 0))
        {
		    transform.Rotate(Vector3.up * (-45 * 10 ) * Time.deltaTime);
        }
	}
}
