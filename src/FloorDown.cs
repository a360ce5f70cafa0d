using UnityEngine;

public class FloorDown : MonoBehaviour
{
    void OnTriggerEnter(Collider obj)
    {
        if (obj.CompareTag("Player"))
        {
            // Anything tagged Player entering the trigger is forced into the jumpDown state.
            obj.GetComponent<BodhiControl>().BodhiChangeState(bodhiRunState.jumpDown);
        }
    }
}
