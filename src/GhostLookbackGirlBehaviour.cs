/*
 * Marks the look-back girl ghost of GhostLookbackGirlPuzzleBehaviour, which holds it in its
 * lookbackGirl field; the puzzle and the event graph drive the scene, so the ghost adds nothing.
 */
using UnityEngine;

public class GhostLookbackGirlBehaviour : MonoBehaviour
{
}
