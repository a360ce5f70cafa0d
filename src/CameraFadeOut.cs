/*
 * Fades the view in from black by parenting a 0.9-alpha black cube just in front of the main
 * camera, then lowering its alpha by fixedDeltaTime on each repeat, starting 0.35 s after Start.
 * At zero alpha it posts CameraFadeEffectOver and removes this component.
 */
using UnityEngine;

public class CameraFadeOut: MonoBehaviour {
	
	private GameObject cube;
	private Material cameraCubeMaterial;
	
	
	// Use this for initialization
	void Start () {
		CreateCameraCubeAndSetShader();
		InvokeRepeating("CameraFadeOutAction",0.35f,Time.fixedDeltaTime);
	}
	
	void CameraFadeOutAction()
	{
		if(cameraCubeMaterial.color.a > 0)
		{
			// Example: with fixedDeltaTime 0.02, alpha falls from 0.9 in 45 steps, about 0.9 s.
			cameraCubeMaterial.color = new Color(cameraCubeMaterial.color.r,cameraCubeMaterial.color.g,cameraCubeMaterial.color.b,cameraCubeMaterial.color.a - Time.fixedDeltaTime);
		}
		else
		{
            NotificationCenter.DefaultCenter.PostNotification(this, "CameraFadeEffectOver");
            Destroy(this);
		}
	}
	
	
	void CreateCameraCubeAndSetShader()
	{
	    cube = GameObject.CreatePrimitive(PrimitiveType.Cube);
        cameraCubeMaterial = new Material(Shader.Find("Transparent/Diffuse"));
   		cube.renderer.material = cameraCubeMaterial;
		cameraCubeMaterial.color = new Color(0.0f,0.0f,0.0f,0.9f);
		cube.transform.localScale = new Vector3(3,3,0.5f);
		cube.transform.parent = Camera.main.transform;
		cube.transform.localPosition = new Vector3(0,0,1);
	}
}
