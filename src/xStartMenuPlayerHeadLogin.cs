using UnityEngine;

/// <summary>
/// Holds the tip object for the login head; no behaviour of its own.
/// </summary>
public class xStartMenuPlayerHeadLogin : MonoBehaviour {

	public GameObject go_tip;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
