/*
 * Holds tuning values and per-run working state for one bendable chain in head tracking;
 * CostumeBuildSetter fills two of these, one for the spine and one for the neck.
 */
using UnityEngine;
using System;

[Serializable]
public class bending_segement
{
    public Transform _start_transform = null;
    public Transform _end_transform = null;
    public float _bending_multiplier = 0.6f;
    public float _max_angle_difference = 30.0f;
    public float _max_bending_angle = 80;
    public float _responsiveness = 5.0f;
    public float _threshold_angle_difference = 0.0f;

    /// <summary>
    /// The internal fields are runtime working values, not inspector settings.
    /// </summary>
    internal float _angle_h = 0.0f;
    internal float _angle_v = 0.0f;
    internal Vector3 _direction_up = Vector3.zero;
    internal Vector3 _reference_look_direction = Vector3.zero;
    internal Vector3 _reference_up_direction = Vector3.zero;
    internal int _chain_length = 0;
    internal Quaternion[] _original_rotations = null;
}
