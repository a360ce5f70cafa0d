/*
 * Lists bear states, STOP through DEAD, with explicit values zero to four.
 */
using UnityEngine;

public enum BearState
{
	STOP = 0,
	RUN = 1,
	CATCH = 2,
	THROW = 3,
	DEAD = 4
}
