/*
 * Once at start, adapts to screens other than 1024 by 768 times factor: a camera's orthographic
 * size is divided by the smaller axis ratio, and a UIPanel is scaled by both ratios.
 */
using UnityEngine;

public class FitScreenCamera : MonoBehaviour {
    public float factor = 1.0f;

	// Use this for initialization
	void Start () {
        float rx = Screen.width / (1024f*factor);
        float ry = Screen.height / (768f*factor);

        if(camera != null)
            camera.orthographicSize = camera.orthographicSize / (rx < ry ? rx : ry);
        UIPanel panel = GetComponent<UIPanel>();
        if(panel != null)
            panel.transform.localScale = new Vector3(rx, ry, 1);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
