/*
 * Turns this object toward the MainCamera-tagged camera on every physics step.
 */
using UnityEngine;

public class ChoiceSphereEffect : MonoBehaviour
{
    private GameObject cam;
    void Start()
    {
        cam = GameObject.FindGameObjectWithTag("MainCamera");
    }

    void FixedUpdate()
    {
        transform.LookAt(cam.transform.position);
    }
}
