/*
 * Keeps two rods attached to the player's hands and swings them according to the floor in front of
 * the player. Each frame Update probes the floor ahead and eases both rods toward a closed or an
 * open angle, then LateUpdate moves them onto the hand nodes. Position therefore comes from the
 * hands and rotation from the probe.
 */
using UnityEngine;

public class LRodBehaviour : MonoBehaviour
{
    public GameObject leftLRod;
    public GameObject rightLRod;

    public Vector3 leftLRodPivot = Vector3.zero;
    public Vector3 rightLRodPivot = Vector3.zero;

    /// <summary>
    /// Starts as every layer; Start narrows it to the Default layer, so only Default colliders
    /// count as floor.
    /// </summary>
    private LayerMask layerMask = (LayerMask)(-1);
    private Vector3[] castPos = new Vector3[3]
    {
        Vector3.zero,
        Vector3.zero,
        Vector3.zero,
    };

    void OnEnable()
    {
        if (leftLRod != null) leftLRod.transform.localRotation = Quaternion.identity;
        if (rightLRod != null) rightLRod.transform.localRotation = Quaternion.identity;
    }

    // Use this for initialization
    void Start()
    {
        this.layerMask = (LayerMask)LayerMask.GetMask("Default");
    }

    // Update is called once per frame
    void Update()
    {
        // Probe origins sit 0.7 ahead of the player and 0.5 up, then split 0.1 to each side.
        this.castPos[0] = GameManager.instance.player.transform.position + GameManager.instance.player.transform.forward * 0.7f + Vector3.up * 0.5f;
        this.castPos[1] = this.castPos[0];
        this.castPos[0] += GameManager.instance.player.transform.right * 0.1f;
        this.castPos[1] += GameManager.instance.player.transform.right * -0.1f;

        bool isSmall = true;
        // isSmall stays true only if both downward rays hit Default geometry within 1.0 unit; the
        // first miss flips it and ends the loop.
        for (int i = 0; i < 2; i++)
        {
            if (!Physics.Raycast(this.castPos[i], -Vector3.up, 1.0f, this.layerMask))
            {
                isSmall = false;
                break;
            }
        }

        if (isSmall)
        {
            // Lerp by deltaTime * 2 covers a share of the remaining angle each frame, about 3% at
            // 60 fps, so the rods settle gradually instead of snapping.
            if (leftLRod != null) leftLRod.transform.localRotation = Quaternion.Lerp(leftLRod.transform.localRotation, Quaternion.Euler(0, 0, 0), Time.deltaTime * 2.0f);
            if (rightLRod != null) rightLRod.transform.localRotation = Quaternion.Lerp(rightLRod.transform.localRotation, Quaternion.Euler(0, 0, 0), Time.deltaTime * 2.0f);
        }
        else
        {
            // Open pose: the left rod turns 45 degrees and the right rod -60 degrees about the
            // local Y axis.
            if (leftLRod != null) leftLRod.transform.localRotation = Quaternion.Lerp(leftLRod.transform.localRotation, Quaternion.Euler(0, 45, 0), Time.deltaTime * 2.0f);
            if (rightLRod != null) rightLRod.transform.localRotation = Quaternion.Lerp(rightLRod.transform.localRotation, Quaternion.Euler(0, -60, 0), Time.deltaTime * 2.0f);
        }
    }

    void LateUpdate()
    {
        // Runs after Update and animation, so the rods follow the hands' final pose for the frame;
        // each pivot is an offset in hand space, turned by TransformDirection before it is added.
        this.leftLRod.transform.position = GameManager.instance.player.nodeLeftHand.position + GameManager.instance.player.nodeLeftHand.TransformDirection(this.leftLRodPivot);
        this.rightLRod.transform.position = GameManager.instance.player.nodeRightHand.position + GameManager.instance.player.nodeRightHand.TransformDirection(this.rightLRodPivot);
    }
}
