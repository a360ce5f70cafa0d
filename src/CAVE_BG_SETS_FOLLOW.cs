using UnityEngine;

public class CAVE_BG_SETS_FOLLOW : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void LateUpdate()
    {
        // Keeps the background at the camera's height while leaving its own x and z alone.
        transform.position = new Vector3(transform.position.x, Camera.main.transform.position.y, transform.position.z);
    }
}
