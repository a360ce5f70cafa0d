/*
 * Downloads a player's head image from the model's headurl in a coroutine and puts it on the
 * UITexture's material when the request succeeds.
 */
using UnityEngine;
using System.Collections;

public class xStartMenuPlayerHeadImage : MonoBehaviour {
	
	public UITexture  textureHead;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void initImage(xPlayerModel pm)
	{
		StartCoroutine(loadImage(pm.headurl));
	}
	
	IEnumerator loadImage(string imageURL){
		WWW headimage = new WWW(imageURL);
		yield return headimage;
		// On an error the current texture is left in place.
		if (!string.IsNullOrEmpty(headimage.error)){
			
		}else{
			textureHead.material.mainTexture = headimage.texture;
		}
	}
}
