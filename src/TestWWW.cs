/*
 * Downloads an image from a fixed URL when the object starts and sets it as the logo texture once
 * the request finishes.
 */
using UnityEngine;
using System.Collections;

public class TestWWW : MonoBehaviour
{
	public UITexture logo;
	string url = "http://images.example/avatar/1";
	
	
    void Start()
    {
        StartCoroutine("loadPic");
    }
	
	void Update()
	{
	}
    
    IEnumerator loadPic()
    {
        WWW w = new WWW (url);
        yield return w;
		
        logo.mainTexture = w.texture;
    }
}
