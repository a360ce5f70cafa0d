using UnityEngine;

/// <summary>
/// Trigger zone that turns motion blur off again; pair it with MotionBurCheck along a track.
/// </summary>
public class MotionBurCheckOff : MonoBehaviour
{
    public MotionBurCheckOff()
    {
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            MotionBlur component = Camera.main.GetComponent<MotionBlur>();
            if (component.enabled)
            {
                component.enabled = false;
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
