/*
 * A character variant that leaves animator parameters alone, aims its head tracer only during two
 * animation states, and maps footstep events to one fixed clip.
 */
using UnityEngine;

public class DummyCharacterBehaviour :  CharacterBehaviour
{
    /// <summary>
    /// Left empty so this character never pushes its own parameters to the animator.
    /// </summary>
    public override void OnUpdateAnimatorParam()
    {
    }

    public override void OnUpdateHeadTracer()
    {
        int clip_ani = animator.GetCurrentAnimatorStateInfo(0).shortNameHash;

        // Compared against two fixed state hashes; in any other state the tracer gets no target.
        if (clip_ani == 2081823275 || clip_ani == 765711723)
        {
            // An active sound sphere takes priority over the camera as the look target.
            if (CharacterToolManager.instance.soundSphere != null && CharacterToolManager.instance.soundSphere.activeSelf == true)
            {
                headTracer._target_transfom = CharacterToolManager.instance.soundSphere.transform;
            }
            else
                headTracer._target_transfom = CharacterToolManager.instance.camera.transform;
        }
        else
        {
            headTracer._target_transfom = null;
        }
    }

    public override void OnLoadedMesh(GameObject meshObject)
    {
        base.OnLoadedMesh(meshObject);

        if (headTracer != null)
        {
            headTracer.enabled = true;
        }
    }    

    public override void OnPlaySound(string sndName)
    {
        // Only the exact name "footstep" is remapped; every other name plays as given.
        if (sndName == "footstep")
        {
            Global.soundManager.PlayAudioBypass("SFX_Footstep_Stone_F_Boots_R", string.Empty);
        }
        else
        {
            Global.soundManager.PlayAudioBypass( sndName, string.Empty );
        }
    }
}
