/*
 * Marker subclass adding nothing to SelectableGroup's behaviour.
 */
using UnityEngine;

public class MenuListGroup : SelectableGroup {}
