using UnityEngine;

public class ShowDistance : MonoBehaviour {
    Transform bd;
	// Use this for initialization
	void Start () {
        bd = GameObject.FindGameObjectWithTag("Player").transform;
	}
	
	// Update is called once per frame
	void Update () {

	}
    void OnGUI()
    {
        // Rounds the player's x to the nearest 500 mark with a 150 offset; for example x = 360
        // gives (510/500) = 1, so the label reads 500.
        int temp = (int)((bd.position.x + 150) / 500);
        Vector3 markerPos = new Vector3(temp * 500, 10, 10);
        // Projects the marker's world point to screen x; the label height is fixed at 50.
        Vector2 screenPos = Camera.main.WorldToScreenPoint(markerPos);//把世界坐标转换到屏幕上
        GUI.Label(new Rect(screenPos.x, 50, 100, 300), (temp * 500).ToString() + "meter!!!");
    }
}
