/*
 * Extends the AI character with a byte save format for movement and animation, a deferred replay
 * of the saved animation state, and footstep sounds that depend on the floor. Save and Load must
 * write and read the fields in the same order and sizes, and Load checks the exact total length
 * first. Load only stores the animation hash; OnUpdate plays it on a later frame once the
 * character is active and animated. Footsteps come either from a clip name built from the surface
 * and walk or run state, or from a foot audio component when one is set.
 */
using UnityEngine;
using System;
using Utils;

public class NonPlayerBehaviour : AICharacterBehaviour
{

    /// <summary>
    /// Shared by every instance and cleared before each use to build footstep clip names.
    /// </summary>
    static System.Text.StringBuilder footstepName = new System.Text.StringBuilder();
    /// <summary>
    /// Animation state to restore after Load; 0 means none is pending.
    /// </summary>
    private int reservedAnimationHash = 0;

    public override void OnUpdate()
    {
        base.OnUpdate();

        // Applied only once the object is active and has an animator, which may be some frames
        // after Load.
        if (reservedAnimationHash != 0
            && animator != null
            && gameObject.activeInHierarchy)            
        {
            if (animator.HasState(0, reservedAnimationHash) == true)
            {
                animator.Play(reservedAnimationHash);                
            }

            // Cleared after one attempt, even when layer 0 has no such state.
            reservedAnimationHash = 0;            
        }
    }
    // 특정외부 사건(Interaction)에 대한 조정이 필요할때.
    public virtual void OnTouched(Vector3 point)
    {
    }       

    void Save(LevelInfoArgs args)
    {
        // Two ints, five floats and one bool give 8 + 20 + 1 = 29 bytes, plus the companion block;
        // Load uses the same formula.
        int dataSize = sizeof(int) * 2 + sizeof(float) * 3 + sizeof(bool) + sizeof(float) * 2 + Companion.GetSaveDataSize();
        int dataPos = 0;

        args.data = new byte[dataSize];

        Buffer.BlockCopy(BitConverter.GetBytes((int)moveState), 0, args.data, dataPos, sizeof(int));
        dataPos += sizeof(int);

        Buffer.BlockCopy(BitConverter.GetBytes(destPosition.x), 0, args.data, dataPos, sizeof(float));
        dataPos += sizeof(float);

        Buffer.BlockCopy(BitConverter.GetBytes(destPosition.y), 0, args.data, dataPos, sizeof(float));
        dataPos += sizeof(float);

        Buffer.BlockCopy(BitConverter.GetBytes(destPosition.z), 0, args.data, dataPos, sizeof(float));
        dataPos += sizeof(float);

        // GetBytes on a bool yields one byte, which matches sizeof(bool).
        Buffer.BlockCopy(BitConverter.GetBytes(isRotateAtDestination), 0, args.data, dataPos, sizeof(bool));
        dataPos += sizeof(bool);

        Buffer.BlockCopy(BitConverter.GetBytes(destRotation), 0, args.data, dataPos, sizeof(float));
        dataPos += sizeof(float);

        Buffer.BlockCopy(BitConverter.GetBytes(navMeshAgent.speed), 0, args.data, dataPos, sizeof(float));
        dataPos += sizeof(float);

        int animationHash = 0;
        if (gameObject.activeInHierarchy
            && animator != null)
        {
            // Stays 0 when the object is inactive, has no animator, or its current state hash
            // equals the one excluded value; 0 means nothing is restored on Load.
            if (animator.GetCurrentAnimatorStateInfo(0).shortNameHash != -1999835543)
            {
                animationHash = animator.GetCurrentAnimatorStateInfo(0).shortNameHash;
            }
        }
        Buffer.BlockCopy(BitConverter.GetBytes(animationHash), 0, args.data, dataPos, sizeof(int));
        dataPos += sizeof(int);

        // 서번트
        Companion.SaveCompanionData(gameObject, ref args.data, ref dataPos);

        // Set last, after all fields and companion data are written.
        args.proceed = true;
    }

    void Load(LevelInfoArgs args)
    {
        int dataSize = sizeof(int) * 2 + sizeof(float) * 3 + sizeof(bool) + sizeof(float) * 2 + Companion.GetSaveDataSize();

        // Any length mismatch logs and returns without setting args.proceed, so nothing is
        // restored.
        if (args.data.Length != dataSize)
        {
            WDLogger.LogError("Invalid save data.", gameObject);
            return;
        }

        int dataPos = 0;

        // Fields are read in the exact order and sizes Save wrote them, so companion data starts
        // at offset 29.
        AICharacterBehaviour.MoveState moveState = (AICharacterBehaviour.MoveState)BitConverter.ToInt32(args.data, dataPos);
        dataPos += sizeof(int);
        Vector3 destPos = Vector3.zero;
        destPos.x = BitConverter.ToSingle(args.data, dataPos);
        dataPos += sizeof(float);
        destPos.y = BitConverter.ToSingle(args.data, dataPos);
        dataPos += sizeof(float);
        destPos.z = BitConverter.ToSingle(args.data, dataPos);
        dataPos += sizeof(float);
        bool isRotateAtDestination = BitConverter.ToBoolean(args.data, dataPos);
        dataPos += sizeof(bool);
        float destRotation = BitConverter.ToSingle(args.data, dataPos);
        dataPos += sizeof(float);
        float speed = BitConverter.ToSingle(args.data, dataPos);
        dataPos += sizeof(float);

        // Only stored here; OnUpdate plays it later.
        reservedAnimationHash = BitConverter.ToInt32(args.data, dataPos);
        dataPos += sizeof(int);

        // Only states above None resume a move. The rotation overload is used when the saved flag
        // asked the character to face destRotation on arrival.
        if (moveState > AICharacterBehaviour.MoveState.Stop)
        {
            if (isRotateAtDestination)
            {
                Move(destPos, destRotation, speed);
            }
            else
            {
                Move(destPos, speed);
            }
        }

        // 서번트
        Companion.LoadCompanionData(gameObject, ref args.data, ref dataPos);

        args.proceed = true;
    }

    public override void OnPlaySound(string sndName)
    {
        // Any name containing "footstep" is handled here; everything else goes to the base class.
        if (sndName.Contains("footstep"))
        {
            // Without a foot audio component, the clip name is built as SFX_Footstep_, then a
            // surface, then F_Boots_R when running or F_Boots_W when walking.
            if (footAudioComponent == null)
            {
                footstepName.Length = 0;
                footstepName.Append("SFX_Footstep_");

                // A zone's material takes priority over the map; unlisted materials fall back to
                // stone.
                if (zoneTrigger != null && zoneTrigger.zoneMaterial != ZoneTriggerBehaviour.ZoneMaterial.None)
                {
                    switch (zoneTrigger.zoneMaterial)
                    {
                        case ZoneTriggerBehaviour.ZoneMaterial.Wood:
                            footstepName.Append("Wood_");
                            break;
                        case ZoneTriggerBehaviour.ZoneMaterial.Stone:
                            footstepName.Append("Stone_");
                            break;
                        case ZoneTriggerBehaviour.ZoneMaterial.Tiled:
                            footstepName.Append("Tiled_");
                            break;
                        case ZoneTriggerBehaviour.ZoneMaterial.Carpet:
                            footstepName.Append("Carpet_");
                            break;
                        case ZoneTriggerBehaviour.ZoneMaterial.Vent:
                            footstepName.Append("Vent_");
                            break;
                        default:
                            footstepName.Append("Stone_");
                            break;
                    }
                }
                else
                {
                    // Without a zone material, the surface comes from the current map, with stone
                    // for unlisted maps.
                    switch (Global.playerInfo.mapID)
                    {
                        case MapType.MainBuilding1:
                        case MapType.MainBuilding2:
                            footstepName.Append("Wood_");
                            break;
                        case MapType.NewBuilding:
                            footstepName.Append("Tiled_");
                            break;
                        case MapType.Hall:
                            footstepName.Append("Carpet_");
                            break;
                        case MapType.Maze:
                            footstepName.Append("Tiled_");
                            break;
                        default:
                            footstepName.Append("Stone_");
                            break;
                    }
                }

                // Example: a Carpet zone while walking gives SFX_Footstep_Carpet_F_Boots_W.
                footstepName.Append(isRun ? "F_Boots_R" : "F_Boots_W");

                Global.soundManager.PlayAudioSFX(footstepName.ToString(), string.Empty, transform.position);
            }
            else
            {
                var type = FootAudioType.Stone;
                FootDir dir = FootDir.Left;

                // The event name is split on underscores. A second part of L means the left foot
                // and anything else the right; a name without an underscore is logged and skipped.
                var splited = sndName.Split('_');
                if (splited.Length == 1)
                {
                    WDLogger.LogError("발걸음 이벤트 STRING이 잘못 되었습니다 = " + sndName);
                    return;
                }

                if (splited[1] == "L")
                {
                    dir = FootDir.Left;
                }
                else
                {
                    dir = FootDir.Right;
                }

                // The surface follows the same priority as the name path: zone material first,
                // then map.
                if (zoneTrigger != null && zoneTrigger.zoneMaterial != ZoneTriggerBehaviour.ZoneMaterial.None)
                {
                    type = CommonUtil.GetFootAudioTypeAtZoneMaterial(zoneTrigger.zoneMaterial);
                }
                else
                {
                    type = CommonUtil.GetFootAudioTypeAtMapType(Global.playerInfo.mapID);
                }

                footAudioComponent.PlayAudio(dir, type, transform.position, true, isRun, false);
            }
        }
        else
        {
            base.OnPlaySound(sndName);
        }
    }

}
