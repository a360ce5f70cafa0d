using UnityEngine;

/// <summary>
/// Trigger zone that turns motion blur on for the main camera when a "Player"-tagged collider
/// enters.
/// </summary>
public class MotionBurCheck : MonoBehaviour
{
    public MotionBurCheck()
    {
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            MotionBlur component = Camera.main.GetComponent<MotionBlur>();
            if (!component.enabled)
            {
                component.enabled = true;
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
