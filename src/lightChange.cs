using UnityEngine;

public class lightChange : MonoBehaviour {

	public Color startColor;
	public Color endColor;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
