/*
 * Base component for an inventory page, holding its owning inventory and an empty initialization
 * hook.
 */
using UnityEngine;

public class InventoryMenuBehaviour : MonoBehaviour
{
	[HideInInspector] public InventoryBehaviour inventory;

	public virtual void OnInitialize()
	{
	}
}
