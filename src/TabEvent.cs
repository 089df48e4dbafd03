/*
 * Serializable UnityEvent with one int, used to pass a selected tab index.
 */
using System;
using UnityEngine.Events;

[Serializable]
public class TabEvent : UnityEvent<int>
{
}
