using UnityEngine;

/// <summary>
/// Empty behaviour; it only exists as a component that can be attached.
/// </summary>
public class TestJumScene : MonoBehaviour {

	// Use this for initialization
	void  Start () {
	
	}
	
	// Update is called once per frame
	void  Update () {
	
	}
}
