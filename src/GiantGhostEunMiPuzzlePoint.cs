/*
 * Stores an index that numbers one point of a puzzle.
 */
using UnityEngine;

public class GiantGhostEunMiPuzzlePoint : MonoBehaviour
{
    public int TriggerIndex;
}
