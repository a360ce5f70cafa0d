/*
 * A trigger zone that turns on the main camera's MotionBlur when an object tagged "Player" enters
 * it; other colliders are ignored.
 */
using UnityEngine;

public class MotionBurCheck : MonoBehaviour
{

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            MotionBlur motionBlur = Camera.main.GetComponent<MotionBlur>();
            if (!motionBlur.enabled)
            {
                motionBlur.enabled = true;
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
