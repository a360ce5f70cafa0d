/*
 * Switches the player's BodhiControl to the jumpDown state when a Player-tagged collider enters
 * this trigger.
 */
using UnityEngine;

public class FloorDown : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            other.GetComponent<BodhiControl>().BodhiChangeState(bodhiRunState.jumpDown);
        }
    }
}
