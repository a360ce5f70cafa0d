using UnityEngine;

/// <summary>
/// Has no behaviour.
/// </summary>
public class AlarmMove : MonoBehaviour 
{
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	}
}
