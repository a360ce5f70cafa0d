using UnityEngine;

public class CaveFG : MonoBehaviour {
	public float nextWidth;
	private float rollWidth;


	// Use this for initialization
	void Start () {
		rollWidth = nextWidth * 2.0f;
	}
	
	// Update is called once per frame
	void Update () {
		// Once the camera is two widths past, the piece jumps four widths ahead; width 50 moves it
		// 200 after the camera is 100 past.
		if(Camera.main.transform.position.x - transform.position.x >= rollWidth){
			transform.position = new Vector3(transform.position.x + 4.0f * nextWidth , transform.position.y , transform.position.z);
		}
	}
}
