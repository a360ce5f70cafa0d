using UnityEngine;

/// <summary>
/// Marks a floor piece as rock. ChangeToFall does not count rock floors as ground that keeps a
/// running ghost from dropping; the mark carries no behaviour of its own.
/// </summary>
public class RockAction : MonoBehaviour {
	
}
