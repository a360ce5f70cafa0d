/*
 * Defines two ground states, normal and erase, numbered zero and one.
 */
using UnityEngine;

public enum GroundState
{ 
	normal = 0,
	erase = 1
}
