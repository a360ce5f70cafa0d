/*
 * Tracks whether this foot touches a collider tagged "groundcollider"; leaving any such collider
 * clears the flag, even if another one still overlaps.
 */
using UnityEngine;

public class MummyFootAction : MonoBehaviour
{
    [HideInInspector]
    public bool isOnGround;


    private void OnTriggerEnter(Collider c)
    {
        if (c.tag == "groundcollider")
        {
            this.isOnGround = true;
        }
    }

    private void OnTriggerExit(Collider c)
    {
        if (c.tag == "groundcollider")
        {
            this.isOnGround = false;
        }
    }
}
