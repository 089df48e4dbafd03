/*
 * Each frame, reads the local rotations of three fuse transforms, switches five lamps on or off by
 * how the fuses are turned, and fires the completion trigger once when lamps 2 and 3 are both lit
 * and the gating objects are active. A fuse counts as set to a position when Quaternion.Angle puts
 * it within 5 degrees of an Euler rotation with z at -90 and x at 0, 90, 180 or 270, so the whole
 * orientation must match, not only x.
 */
using UnityEngine;

public class FuseBox01Behaviour : MonoBehaviour
{
    public Transform[] fuses;
    public GameObject[] lamps;
    public GameObject activeObject;
    public EventTrigger completeTrigger;

    /// <summary>
    /// Set after the trigger fires, so it fires only once even while the fuses stay in the solved
    /// position.
    /// </summary>
    private bool completed = false;

    private void Update()
    {
        // The fuse and lamp indices below are fixed, so any other array size turns the puzzle off
        // instead of reading out of range.
        if (fuses == null || fuses.Length != 3 || lamps == null || lamps.Length != 5)
        {
            return;
        }

        var condition = false;
        if (lamps[0] != null)
        {
            condition = false;
            // Lamp 0 lights with fuse 0 at x 90, or with fuse 0 at x 180 and fuse 1 at x 90 or
            // 270.
            if (Quaternion.Angle(fuses[0].localRotation, Quaternion.Euler(90f, 0f, -90f)) < 5f)
            {
                condition = true;
            }
            else if (Quaternion.Angle(fuses[0].localRotation, Quaternion.Euler(180f, 0f, -90f)) < 5f)
            {
                if (Quaternion.Angle(fuses[1].localRotation, Quaternion.Euler(90f, 0f, -90f)) < 5f || Quaternion.Angle(fuses[1].localRotation, Quaternion.Euler(270f, 0f, -90f)) < 5f)
                {
                    condition = true;
                }
            }
            lamps[0].SetActive(condition);
        }

        if (lamps[1] != null)
        {
            condition = false;
            // Lamp 1 depends only on fuse 2 being at x 90 or 270.
            if (Quaternion.Angle(fuses[2].localRotation, Quaternion.Euler(90f, 0f, -90f)) < 5f || Quaternion.Angle(fuses[2].localRotation, Quaternion.Euler(270f, 0f, -90f)) < 5f)
            {
                condition = true;
            }
            lamps[1].SetActive(condition);
        }

        if (lamps[2] != null)
        {
            condition = false;
            // Lamp 2 needs a straight chain: fuse 0 at x 0, then fuses 1 and 2 each at x 0 or 180.
            // Example: x values 0, 180, 0 light lamps 2 and 3 and leave lamps 0, 1 and 4 dark.
            if (Quaternion.Angle(fuses[0].localRotation, Quaternion.Euler(0f, 0f, -90f)) < 5f)
            {
                if (Quaternion.Angle(fuses[1].localRotation, Quaternion.Euler(0f, 0f, -90f)) < 5f || Quaternion.Angle(fuses[1].localRotation, Quaternion.Euler(180f, 0f, -90f)) < 5f)
                {
                    if (Quaternion.Angle(fuses[2].localRotation, Quaternion.Euler(0f, 0f, -90f)) < 5f || Quaternion.Angle(fuses[2].localRotation, Quaternion.Euler(180f, 0f, -90f)) < 5f)
                    {
                        condition = true;
                    }
                }
            }
            lamps[2].SetActive(condition);
        }

        if (lamps[3] != null)
        {
            condition = false;
            // Lamp 3 uses the same chain as lamp 2, so it is lit whenever lamp 2 is, and it also
            // lights on its own with fuse 0 at x 90.
            if (Quaternion.Angle(fuses[0].localRotation, Quaternion.Euler(90f, 0f, -90f)) < 5f)
            {
                condition = true;
            }
            else if (Quaternion.Angle(fuses[0].localRotation, Quaternion.Euler(0f, 0f, -90f)) < 5f)
            {
                if (Quaternion.Angle(fuses[1].localRotation, Quaternion.Euler(0f, 0f, -90f)) < 5f || Quaternion.Angle(fuses[1].localRotation, Quaternion.Euler(180f, 0f, -90f)) < 5f)
                {
                    if (Quaternion.Angle(fuses[2].localRotation, Quaternion.Euler(0f, 0f, -90f)) < 5f || Quaternion.Angle(fuses[2].localRotation, Quaternion.Euler(180f, 0f, -90f)) < 5f)
                    {
                        condition = true;
                    }
                }
            }
            lamps[3].SetActive(condition);
        }

        if (lamps[4] != null)
        {
            condition = false;
            // Lamp 4 joins lamp 1's rule with the second branch of lamp 0's rule.
            if (Quaternion.Angle(fuses[2].localRotation, Quaternion.Euler(90f, 0f, -90f)) < 5f || Quaternion.Angle(fuses[2].localRotation, Quaternion.Euler(270f, 0f, -90f)) < 5f)
            {
                condition = true;
            }
            else if (Quaternion.Angle(fuses[0].localRotation, Quaternion.Euler(180f, 0f, -90f)) < 5f)
            {
                if (Quaternion.Angle(fuses[1].localRotation, Quaternion.Euler(90f, 0f, -90f)) < 5f || Quaternion.Angle(fuses[1].localRotation, Quaternion.Euler(270f, 0f, -90f)) < 5f)
                {
                    condition = true;
                }
            }
            lamps[4].SetActive(condition);
        }

        // Because this is checked every frame, a solved board whose activeObject or trigger is
        // inactive waits, then fires as soon as both are active in the hierarchy.
        if (lamps[2] != null && lamps[3] != null && lamps[2].activeSelf && lamps[3].activeSelf && !completed && activeObject != null && activeObject.activeInHierarchy && completeTrigger != null && completeTrigger.gameObject.activeInHierarchy)
        {
            completeTrigger.Trigger();
            completed = true;
        }
    }
}
