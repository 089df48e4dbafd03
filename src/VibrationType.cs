/*
 * Vibration command kinds; Max is 3, one past StartById.
 */
using UnityEngine;

public enum VibrationType
{
	Start,
	End,
	StartById,

	Max
}
