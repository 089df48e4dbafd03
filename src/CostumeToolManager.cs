/*
 * Empty component with no fields and no per-frame behaviour.
 */
using UnityEngine;

public class CostumeToolManager : MonoBehaviour {
}
