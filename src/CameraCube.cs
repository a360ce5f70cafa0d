/*
 * Attaches a cube 2 units in front of the main camera and, on the ChangeToDark notification, sets
 * its material alpha to darkAlpha. For darkTime seconds layer 9 (mask 512) is rendered by
 * EffectCamera instead of the main camera. Afterwards the layer returns to the main camera and
 * Update fades the alpha back to 0.
 */
using UnityEngine;
using System.Collections;

public class CameraCube : MonoBehaviour {
	private bool isChangeBack = false;
	private GameObject effectCamera;

	public float darkAlpha =200;
	public float darkTime = 5;
	public float changeBackSpeed = 10;

	// Use this for initialization
	void Start () {
		transform.parent = Camera.main.transform;
		transform.localPosition = new Vector3(0,0,2);
		// darkAlpha is set in 0-255 and converted once here to 0-1, so 200 becomes about 0.784.
		darkAlpha /=255;
		NotificationCenter.DefaultCenter.AddObserver(this,"ChangeToDark");

		effectCamera = GameObject.Find("EffectCamera");

		GameObject tempCube = GameObject.CreatePrimitive(PrimitiveType.Cube);
		// Borrows the built-in cube mesh, then removes the temporary cube object.
		GetComponent<MeshFilter>().mesh = tempCube.GetComponent<MeshFilter>().mesh;
		Destroy(tempCube);
	}
	
	// Update is called once per frame
	void Update () {
		if(isChangeBack==false){return;}
		if(renderer.material.color.a!=0){
			// Alpha drops by changeBackSpeed per second, so with 10 a fully opaque cube clears in
			// a tenth of a second.
			renderer.material.color=new Color(renderer.material.color.r,renderer.material.color.g,renderer.material.color.b,Mathf.MoveTowards(renderer.material.color.a,0,Time.deltaTime*changeBackSpeed));
		}else{
			isChangeBack=false;
		}

	}

	IEnumerator ChangeToDark(){
		effectCamera.camera.cullingMask |= 512;
		Camera.main.gameObject.camera.cullingMask&=~512;

		renderer.material.color=new Color(renderer.material.color.r,renderer.material.color.g,renderer.material.color.b,darkAlpha);
		yield return new WaitForSeconds(darkTime);
		// The fade starts on the same frame that layer 9 goes back to the main camera.
		isChangeBack=true;

		Camera.main.camera.cullingMask |= 512;
		effectCamera.camera.cullingMask&=~512;
	}

	void ChangeToWhite(){
		renderer.material.color=new Color(renderer.material.color.r,renderer.material.color.g,renderer.material.color.b,0);
	}
}
