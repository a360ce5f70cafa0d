using UnityEngine;
using LitJson;

/// <summary>
/// Holds no state, so attaching it adds no behaviour.
/// </summary>
public class _IOSDoor_Social : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
