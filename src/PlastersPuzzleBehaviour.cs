/*
 * Moves statues back to their starting pose each time the player turns away, stepping through a
 * list of triggers. The coroutine alternates two waits: first for the player to face
 * forwardDirection, then for the player to face the opposite way. Each turn away restores every
 * plaster, hides resetObjects, plays the drag sound and fires the next trigger. After the last
 * trigger, facing forward again plays the finish sound and disables the object. The index of the
 * last fired trigger is saved.
 */
using System;
using System.Collections;
using UnityEngine;

public class PlastersPuzzleBehaviour : MonoBehaviour
{
    public Transform[] plasters;
    public GameObject[] resetObjects;
    public string dragSound;
    public string suspenceSound;
    public string finishSound;
    public EventTrigger[] triggers;

    Vector3[] plasterPositions;
    Vector3[] plasterRotations;
    /// <summary>
    /// Index of the last fired trigger; -1 means none has fired yet.
    /// </summary>
    int index = -1;

    public Vector3 forwardDirection = Vector3.right;
    /// <summary>
    /// True until the first turn away, which keeps the suspense sound silent on the first forward
    /// look.
    /// </summary>
    bool IsFisrt = true;

    /// <summary>
    /// Records each plaster's starting local position and rotation, which every turn away restores.
    /// </summary>
    public void Awake()
    {
        this.plasterPositions = new Vector3[this.plasters.Length];

        for (int i = 0; i < this.plasterPositions.Length; i++)
        {
            this.plasterPositions[i] = this.plasters[i].localPosition;
        }

        this.plasterRotations = new Vector3[this.plasters.Length];

        for (int i = 0; i < this.plasterRotations.Length; i++)
        {
            this.plasterRotations[i] = this.plasters[i].localEulerAngles;
        }
    }

    public void OnStart()
    {
        this.StartCoroutine("CoroutineUpdate");
    }

    public void OnEnd()
    {
        // Resets the first-look flag but keeps index, so the next OnStart continues from the same
        // trigger.
        this.IsFisrt = true;
        this.StopAllCoroutines();
    }

    IEnumerator CoroutineUpdate()
    {
        yield return null;

        Transform player = GameManager.instance.player.transform;
        while (true)
        {
            // With a unit-length forwardDirection, a dot product above 0.5 means the player looks
            // within 60 degrees of it, and below -0.5 within 60 degrees of the opposite direction.
            if (Vector3.Dot(forwardDirection, player.transform.forward) > 0.5f)
            {
                // With 3 triggers, index reaches 2 after the third turn away, so the next forward
                // look ends the puzzle instead of firing a fourth.
                if (index >= triggers.Length - 1)
                {
                    // index goes back to -1 before the object is disabled, so a save made after
                    // the finish stores -1.
                    index = -1;
                    if (!string.IsNullOrEmpty(this.finishSound))
                    {
                        Global.soundManager.PlayAudioBypass(this.finishSound);
                    }
                    this.gameObject.SetActive(false);
                    yield break;
                }

                if (IsFisrt == false)
                {
                    if (!string.IsNullOrEmpty(this.suspenceSound))
                    {
                        Global.soundManager.PlayAudioBypass(this.suspenceSound);
                    }
                }
            }
            else
            {
                yield return null;
                continue;
            }

            //뒤돌아 볼 때까지 대기
            yield return null;
            while (true)
            {
                if (Vector3.Dot(forwardDirection, player.transform.forward) < -0.5f)
                {
                    break;
                }
                yield return null;
            }

            yield return null;

            this.IsFisrt = false;
            //원래대로 
            for (int i = 0; i < this.plasters.Length; i++)
            {
                this.plasters[i].localPosition = this.plasterPositions[i];
                this.plasters[i].localEulerAngles = this.plasterRotations[i];
                this.plasters[i].localScale = Vector3.one;
                this.plasters[i].gameObject.SetActive(true);
            }

            for (int i = 0; i < this.resetObjects.Length; i++)
                this.resetObjects[i].SetActive(false);

            //미끄러지는 사운드
            if (!string.IsNullOrEmpty(this.dragSound))
            {
                Global.soundManager.PlayAudioBypass(this.dragSound);
            }

            index++;
            // The next trigger fires only if it is active in the hierarchy; the loop then waits
            // while it reports busy before watching the player again.
            if (index < triggers.Length && triggers[index].gameObject.activeInHierarchy)
            {
                triggers[index].Trigger();
                while (triggers[index].isBusy)
                {
                    yield return null;
                }
            }

            yield return null;
        }
    }

    void Save(LevelInfoArgs args)
    {
        args.data = new byte[4];
        Buffer.BlockCopy(BitConverter.GetBytes(index), 0, args.data, 0, 4);
        args.proceed = true;
    }

    void Load(LevelInfoArgs args)
    {
        index = BitConverter.ToInt32(args.data, 0);

        // Re-fires the saved trigger so the scene returns to that step; -1 or an out-of-range
        // index fires nothing.
        if (index >= 0 && index < triggers.Length && triggers[index].gameObject.activeInHierarchy)
            triggers[index].Trigger();

        args.proceed = true;
    }
}
