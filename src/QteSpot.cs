/*
 * Empty component with no fields or methods, so it can only mark a GameObject.
 */
using UnityEngine;

public class QteSpot : MonoBehaviour
{
}
