/*
 * Builds ten small sphere colliders around this object and uses its own trigger to notice when a
 * SungA object leaves. Awake creates the children. Start, which Unity runs after Awake, places
 * them in local space and then captures world-space directions from their positions, so it depends
 * on the array that Awake filled. Four of the children are 0.3-radius triggers carrying
 * GhostSubTrigger and the other six are 0.1-radius solid colliders. When a SungA collider exits,
 * the cached SungABehaviour has its flag cleared and its state resumed.
 */
using System;
using UnityEngine;

public class GhostTrigger : MonoBehaviour
{
    /// <summary>
    /// Cached from the first collider named SungA that either trigger callback sees, and never
    /// reset, so a later SungA object reuses this one.
    /// </summary>
    private SungABehaviour ParentData;
    /// <summary>
    /// Filled in Awake, where indices 0, 2, 3 and 5 are triggers with GhostSubTrigger and the rest
    /// are solid; Start reads all ten entries.
    /// </summary>
    public GameObject[] PosObject = new GameObject[10];

    /// <summary>
    /// Local z offset of the front row (+0.12) and the back row (-0.12); every child ends up in one
    /// of these two rows.
    /// </summary>
    private float CenterPosLength = 0.12f;
    /// <summary>
    /// Local x offset of the outer children: 0 and 3 sit at x = -0.8, and 2 and 5 sit at x = +0.8.
    /// </summary>
    private float SidePosLength = 0.8f;
    /// <summary>
    /// Local x offset of the inner side children: 6 and 8 sit at x = -0.2, and 7 and 9 sit at x =
    /// +0.2.
    /// </summary>
    private float SideMiddlePosLength = 0.2f;

    #region TriggerPosValue
    /// <summary>
    /// Each Right/Left pair is one unit vector and its negation. The three Right vectors come out
    /// equal, because 4 minus 1, 8 minus 6 and 9 minus 7 are all (0, 0, -0.24) in local space. Each
    /// Right vector therefore points along the object's local -z in world space, and each Left
    /// vector along +z.
    /// </summary>
    public Vector3 DirectionToRightActHide = Vector3.zero;
    public Vector3 DirectionToLeftActHide = Vector3.zero;

    public Vector3 DirectionToRightMiddleUp = Vector3.zero;
    public Vector3 DirectionToLeftMiddleUp = Vector3.zero;

    public Vector3 DirectionToRightMiddleDown = Vector3.zero;
    public Vector3 DirectionToLeftMiddleDown = Vector3.zero;
    #endregion

    public void Awake()
    {
        SphereCollider collider = null;
        #region test

        // Every child goes on the ExtraCollider layer and under this transform; its final position
        // is set in Start.
        PosObject[0] = new GameObject("clu");
        PosObject[0].layer = LayerMask.NameToLayer("ExtraCollider");
        collider = PosObject[0].AddComponent<SphereCollider>();
        collider.isTrigger = true;
        collider.radius = 0.3f;
        PosObject[0].transform.parent = this.transform;
        PosObject[0].AddComponent<GhostSubTrigger>();

        PosObject[1] = new GameObject("cl");
        PosObject[1].layer = LayerMask.NameToLayer("ExtraCollider");
        collider = PosObject[1].AddComponent<SphereCollider>();
        collider.isTrigger = false;
        collider.radius = 0.1f;
        PosObject[1].transform.parent = this.transform;

        PosObject[2] = new GameObject("cld");
        PosObject[2].layer = LayerMask.NameToLayer("ExtraCollider");
        collider = PosObject[2].AddComponent<SphereCollider>();
        collider.isTrigger = true;
        collider.radius = 0.3f;
        PosObject[2].transform.parent = this.transform;
        PosObject[2].AddComponent<GhostSubTrigger>();

        PosObject[3] = new GameObject("cru");
        PosObject[3].layer = LayerMask.NameToLayer("ExtraCollider");
        collider = PosObject[3].AddComponent<SphereCollider>();
        collider.isTrigger = true;
        collider.radius = 0.3f;
        PosObject[3].transform.parent = this.transform;
        PosObject[3].AddComponent<GhostSubTrigger>();

        PosObject[4] = new GameObject("cr");
        PosObject[4].layer = LayerMask.NameToLayer("ExtraCollider");
        collider = PosObject[4].AddComponent<SphereCollider>();
        collider.isTrigger = false;
        collider.radius = 0.1f;
        PosObject[4].transform.parent = this.transform;

        PosObject[5] = new GameObject("crd");
        PosObject[5].layer = LayerMask.NameToLayer("ExtraCollider");
        collider = PosObject[5].AddComponent<SphereCollider>();
        collider.isTrigger = true;
        collider.radius = 0.3f;
        PosObject[5].transform.parent = this.transform;
        PosObject[5].AddComponent<GhostSubTrigger>();

        PosObject[6] = new GameObject("clmu");
        PosObject[6].layer = LayerMask.NameToLayer("ExtraCollider");
        collider = PosObject[6].AddComponent<SphereCollider>();
        collider.isTrigger = false;
        collider.radius = 0.1f;
        PosObject[6].transform.parent = this.transform;

        PosObject[7] = new GameObject("clmd");
        PosObject[7].layer = LayerMask.NameToLayer("ExtraCollider");
        collider = PosObject[7].AddComponent<SphereCollider>();
        collider.isTrigger = false;
        collider.radius = 0.1f;
        PosObject[7].transform.parent = this.transform;

        PosObject[8] = new GameObject("crmu");
        PosObject[8].layer = LayerMask.NameToLayer("ExtraCollider");
        collider = PosObject[8].AddComponent<SphereCollider>();
        collider.isTrigger = false;
        collider.radius = 0.1f;
        PosObject[8].transform.parent = this.transform;

        PosObject[9] = new GameObject("crmd");
        PosObject[9].layer = LayerMask.NameToLayer("ExtraCollider");
        collider = PosObject[9].AddComponent<SphereCollider>();
        collider.isTrigger = false;
        collider.radius = 0.1f;
        PosObject[9].transform.parent = this.transform;

        #endregion
    }

    public void Start()
    {
        // The centre children are placed first because every later row copies its y and z from
        // PosObject[1] or PosObject[4]; y is 0 for all ten.
        PosObject[1].transform.localPosition = new Vector3(0, 0, CenterPosLength);
        PosObject[4].transform.localPosition = new Vector3(0, 0, (-1) * CenterPosLength);

        // Outer corners, for example PosObject[3] ends at (-0.8, 0, -0.12) and PosObject[2] at
        // (0.8, 0, 0.12).
        PosObject[0].transform.localPosition = new Vector3((-1) * SidePosLength, PosObject[1].transform.localPosition.y, PosObject[1].transform.localPosition.z);
        PosObject[2].transform.localPosition = new Vector3((SidePosLength), PosObject[1].transform.localPosition.y, PosObject[1].transform.localPosition.z);
        PosObject[3].transform.localPosition = new Vector3((-1) * SidePosLength, PosObject[1].transform.localPosition.y, PosObject[4].transform.localPosition.z);
        PosObject[5].transform.localPosition = new Vector3((SidePosLength), PosObject[1].transform.localPosition.y, PosObject[4].transform.localPosition.z);

        // Inner side children, for example PosObject[9] ends at (0.2, 0, -0.12).
        PosObject[6].transform.localPosition = new Vector3((-1) * SideMiddlePosLength, PosObject[1].transform.localPosition.y, PosObject[1].transform.localPosition.z);
        PosObject[7].transform.localPosition = new Vector3((SideMiddlePosLength), PosObject[1].transform.localPosition.y, PosObject[1].transform.localPosition.z);
        PosObject[8].transform.localPosition = new Vector3((-1) * SideMiddlePosLength, PosObject[1].transform.localPosition.y, PosObject[4].transform.localPosition.z);
        PosObject[9].transform.localPosition = new Vector3((SideMiddlePosLength), PosObject[1].transform.localPosition.y, PosObject[4].transform.localPosition.z);

        #region TriggerPos
        // These use world positions, so the directions reflect the object's rotation at the moment
        // Start runs and are not refreshed if it turns later.
        DirectionToRightActHide = (PosObject[4].transform.position - PosObject[1].transform.position).normalized;
        DirectionToLeftActHide = (PosObject[1].transform.position - PosObject[4].transform.position).normalized;

        DirectionToRightMiddleUp = (PosObject[8].transform.position - PosObject[6].transform.position).normalized;
        DirectionToLeftMiddleUp = (PosObject[6].transform.position - PosObject[8].transform.position).normalized;

        DirectionToRightMiddleDown = (PosObject[9].transform.position - PosObject[7].transform.position).normalized;
        DirectionToLeftMiddleDown = (PosObject[7].transform.position - PosObject[9].transform.position).normalized;
        #endregion
    }

    /// <summary>
    /// Spawns an unparented capsule primitive, which comes with its default collider, at a world
    /// position and shrinks it to 0.15 of its default scale; nothing here removes it.
    /// </summary>
    public void CreateIndicate(Vector3 a_Pos)
    {
        GameObject sphere = GameObject.CreatePrimitive(PrimitiveType.Capsule);
        sphere.transform.localScale = new Vector3(sphere.transform.localScale.x*0.15f, sphere.transform.localScale.y * 0.15f, sphere.transform.localScale.z * 0.15f);
        sphere.transform.position = a_Pos;
    }


    /// <summary>
    /// Only caches the SungA component; this Player check compares the collider's name.
    /// </summary>
    public void OnTriggerEnter(Collider other)
    {
        if (other.name.Equals("Player"))
            return;

        if (other.name.Equals("SungA") && ParentData == null)
        {
            ParentData = other.gameObject.GetComponent<SungABehaviour>();
        }
    }

    public void OnTriggerExit(Collider other)
    {
        // Here the player is skipped by tag rather than by name.
        if (other.tag.Equals("Player") == true)
            return;

        if (other.name.Equals("SungA"))
        {
            if (ParentData == null)
            {
                ParentData = other.gameObject.GetComponent<SungABehaviour>();
            }

            // Because the flag is cleared before ResumeState, a second exit while the flag is
            // still false does nothing.
            if (ParentData.IsEnterGhostTrigger == true)
            {
                ParentData.IsEnterGhostTrigger = false;
                ParentData.ResumeState();
            }
        }
    }
}
