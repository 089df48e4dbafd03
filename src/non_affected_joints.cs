/*
 * A joint and its effect amount, kept as serializable data.
 */
using System;
using UnityEngine;


[Serializable]
public class non_affected_joints
{
    public Transform _joint = null;
    public float _effect = 0.0f;
}
