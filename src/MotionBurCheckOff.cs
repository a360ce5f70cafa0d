/*
 * A trigger zone that turns off the main camera's MotionBlur when an object tagged "Player" enters
 * it; if the blur is already off, nothing changes.
 */
using UnityEngine;

public class MotionBurCheckOff : MonoBehaviour
{

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            MotionBlur motionBlur = Camera.main.GetComponent<MotionBlur>();
            if (motionBlur.enabled)
            {
                motionBlur.enabled = false;
            }
        }
    }

    private void Start()
    {
    }

    private void Update()
    {
    }
}
