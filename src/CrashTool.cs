using UnityEngine;

public class CrashTool : MonoBehaviour {

	// Use this for initialization
	void Start () 
    {
	}
	
	// Update is called once per frame
	void Update () 
    {
	}

    void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player")
        {
            // Triggers for any Player-tagged object, including AI.
            other.GetComponent<BodhiControl>().Rush();
            Destroy(gameObject);
        }
    }
}
