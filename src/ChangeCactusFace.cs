/*
 * Destroys itself outside levels whose name starts with "y". Otherwise, every factTime seconds, it
 * steps a material's texture offset through nine faces in a 3x3 grid.
 */
using UnityEngine;

public class ChangeCactusFace : MonoBehaviour {
	public float factTime = 0.5f;
	public Material cactusFaceMaterial;
	int faceCount = 0;
	float lastFaceTime;
	// Use this for initialization
	void Start () {
		if(GlobelMember.LoadedLevel.Substring(0,1)!="y"){
			Destroy(gameObject);
		}
		lastFaceTime = Time.time;
	}
	void ChangeTheCactusFace(){
		// For example, faceCount 4 gives row 1, column 1, offset (0.33, 0.37); the count wraps
		// from 8 back to 0.
		int rowPos = faceCount/3;
		int rowValue = faceCount%3;
		cactusFaceMaterial.mainTextureOffset = new Vector2(rowValue*0.33f,0.7f-rowPos*0.33f);
		if(faceCount==8){
			faceCount=0;
		}else{
			faceCount+=1;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(Time.time-lastFaceTime>factTime){
			lastFaceTime=Time.time;
			ChangeTheCactusFace();
		}
	}
}
