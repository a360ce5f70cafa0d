using UnityEngine;

public class CreatAcount : MonoBehaviour {
    /// <summary>
    /// MonoBehaviours are created by Unity, so this constructor is never used for normal creation.
    /// </summary>
    public CreatAcount()
    {
    }
	// Use this for initialization
	void Start () 
    {
	}
	
	// Update is called once per frame
	void Update () 
    {
	}
}
