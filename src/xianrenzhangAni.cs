using UnityEngine;

public class xianrenzhangAni : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Int Random.Range excludes 2, so each clip is picked half the time.
		int r = Random.Range(0,2);
		if(r == 0){
			animation.Play("ani1");
			animation["ani1"].speed = 1f;
		}else{
			animation.Play("ani2");
			animation["ani2"].speed = 1f;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
