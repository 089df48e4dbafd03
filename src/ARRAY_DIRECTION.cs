/*
 * Names two directions, centre-down and right-down, with fixed values 0 and 1.
 */
using UnityEngine;

public enum ARRAY_DIRECTION
{
	DIRECTION_CENTERDOWN = 0,
	DIRECTION_RIGHTDOWN = 1
}
