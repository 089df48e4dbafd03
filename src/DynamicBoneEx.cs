/*
 * Simulates chains of bones under gravity, elasticity and colliders. Awake gathers the transform
 * tree under root into a parent-first list. Each LateUpdate checks camera-distance culling and
 * skipped frames, then restores every bone's rest pose and moves it toward its simulated position,
 * rotating the parent to follow. Children rely on their parent having been updated earlier in the
 * same pass.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class DynamicBoneEx : MonoBehaviour
{
    public class Bone
    {
        public Bone parent;
        public Transform transform;
        public float length;

        /// <summary>
        /// Simulated world position, kept between frames; the transform is overwritten from it on
        /// each update.
        /// </summary>
        public Vector3 position = Vector3.zero;
        public Vector3 initLocalPosition = Vector3.zero;
        public Quaternion initLocalRotation = Quaternion.identity;
    }

    public Transform root;

    [Range(0.0f, 1f)] public float elasticity = 0.1f;
    public Vector3 gravity = new Vector3(0f, -1f, 0f);

    static readonly float forcedUpdateDistance = 0.03f;
    static readonly int forcedUpdateCount = 6;

    public Transform colliderRoot;

    public float disabledDistance;

    /// <summary>
    /// Frames to pass without simulating; LateUpdate counts it down, and reaching zero requests the
    /// forced update.
    /// </summary>
    [HideInInspector] public int skipFrameCount;

    DynamicBoneColliderEx[] colliders;

    List<Bone> bones = new List<Bone>();

    Vector3 lastPosition = Vector3.zero;

    bool distantDisabled;
    bool forcedUpdate;

    void Awake()
    {
        if (root == null)
        {
            root = gameObject.transform;
        }
        AppendBones(root, null);

        if (colliderRoot != null)
        {
            colliders = colliderRoot.GetComponentsInChildren<DynamicBoneColliderEx>();
        }
    }

    void AppendBones(Transform target, Bone parent)
    {
        // Stops at any descendant that carries its own DynamicBoneEx, so that subtree is not added
        // to this chain.
        if (target != root && target.GetComponent<DynamicBoneEx>() != null)
        {
            return;
        }
        
        target.name += " (dynamic bone)";
        var bone      = new Bone();
        bone.parent   = parent;
        bone.transform  = target;
        // Rest length to the parent, kept constant by the distance constraint; the root gets 0 and
        // is never constrained.
        bone.length   = parent != null ? (target.position - parent.transform.position).magnitude : 0;
        bone.position = target.position;
        bone.initLocalPosition = target.localPosition;
        bone.initLocalRotation = target.localRotation;
        
        bones.Add(bone);

        // Depth-first, so each parent precedes its children in bones.
        foreach (Transform child in target)
        {
            AppendBones(child, bone);
        }
    }

    void LateUpdate()
    {
        // A disabledDistance at or below epsilon turns culling off; otherwise the check keeps its
        // previous result when no usable camera is current.
        if (disabledDistance > Mathf.Epsilon)
        {
            Camera cam = Camera.main;
            if (cam != null && !GameHelper.IsSceneViewCamera(cam))
            {
                distantDisabled = (cam.transform.position - root.position).sqrMagnitude > disabledDistance*
                                  disabledDistance;
            }
        }
        else
        {
            distantDisabled = false;
        }

        // skip
        if (skipFrameCount > 0)
        {
            --skipFrameCount;

            // Only the step down to zero schedules the forced update; the skipped frames
            // themselves return before any simulation.
            if (skipFrameCount == 0)
            {
                forcedUpdate = true;
            }
            return;
        }

        if (forcedUpdate)
        {
            // Compared squared: 0.03 gives 0.0009, so a root shift of 0.05 (0.0025) re-seeds and
            // settles the bones; smaller shifts go straight to the normal update.
            float sqrMag = (root.position - lastPosition).sqrMagnitude;
            if (sqrMag > forcedUpdateDistance * forcedUpdateDistance)
            {
                for (int i = 0; i < bones.Count; ++i)
                {
                    Bone bone = bones[i];
                    bone.position = bone.transform.position;

                    if (bone.parent == null)
                    {
                        continue;
                    }

                    for (int n = 0; n < forcedUpdateCount; ++n)
                    {
                        bone.position += gravity;

                        if (colliders != null)
                        {
                            for (int j = 0; j < colliders.Length; j++)
                            {
                                colliders[j].Collide(ref bone);
                            }
                        }

                        bone.position = bone.parent.position +
                                        (bone.position - bone.parent.position).normalized*bone.length;
                    }
                }
            }

            forcedUpdate = false;
        }

        UpdateBones();
        
        lastPosition = root.position;
    }

    void UpdateBones()
    {
        for (int i = 0; i < bones.Count; ++i)
        {
            Bone bone = bones[i];
            // Restore the rest pose first, so the elasticity target and the parent rotation below
            // start from it, not from last frame's result.
            bone.transform.localPosition = bone.initLocalPosition;
            bone.transform.localRotation = bone.initLocalRotation;

            if (distantDisabled)
            {
                bone.position = bone.transform.position;
                continue;
            }

            if (bone.parent == null)
            {
                bone.position = bone.transform.position;
                continue;
            }

            bone.position += gravity;

            if (elasticity > Mathf.Epsilon)
            {
                // Parent frame with its translation replaced by the simulated parent position;
                // applied to the rest local offset, it gives the rest target. Elasticity 0.1
                // closes 10% of the gap per frame, and 1 snaps to it.
                Matrix4x4 m = bone.parent.transform.localToWorldMatrix;
                m.SetColumn(3, bone.parent.position);
                bone.position += (m.MultiplyPoint3x4(bone.transform.localPosition) - bone.position) * elasticity;
            }
            
            if (colliders != null)
            {
                for (int j = 0; j < colliders.Length; j++)
                {
                    colliders[j].Collide(ref bone);
                }
            }

            bone.position = bone.parent.position + (bone.position - bone.parent.position).normalized * bone.length;
            
            // Turns the parent so its rest direction toward this child points at the simulated
            // position.
            bone.parent.transform.rotation = Quaternion.FromToRotation(
                bone.parent.transform.TransformDirection(bone.transform.localPosition), 
                bone.position - bone.parent.position
                ) * bone.parent.transform.rotation;
            
            bone.transform.position = bone.position;
        }
    }

    /// <summary>
    /// Returns every bone to its rest pose and re-seeds the simulated positions from it, discarding
    /// any accumulated motion.
    /// </summary>
    public void Reset()
    {
        for (int i = 0; i < bones.Count; ++i)
        {
            Bone bone = bones[i];
            bone.transform.localPosition = bone.initLocalPosition;
            bone.transform.localRotation = bone.initLocalRotation;
            bone.position = bone.transform.position;
        }
    }
}
