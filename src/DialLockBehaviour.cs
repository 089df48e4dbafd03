/*
 * Reads a rotary combination dial. A coroutine turns the dragged dial's Y rotation into a number
 * from 0 to maxDialNum - 1. Each time the turning direction reverses, it shifts the last four
 * numbers along, and it fires clearTrigger once they equal the password. OnStart builds the
 * four-number password from the candidate items the player holds, and OnCheckValid lets an event
 * run the same comparison.
 */
using UnityEngine;
using System.Collections;

public class DialLockBehaviour : MonoBehaviour
{
    public enum Direction
    {
        None = 0,
        CW,
        CCW,
    }

    public DragObjectBehaviour dialObject;
    public float rotationAdj;
    public EventTrigger clearTrigger;
    
    public int maxDialNum = 60;
    /// <summary>
    /// Each book holds the two candidate values for one password position.
    /// </summary>
    public int[] passwordBook1 = { -1, -1 };
    public int[] passwordBook2 = { -1, -1 };
    public int[] passwordBook3 = { -1, -1 };
    public int[] passwordBook4 = { -1, -1 };

    int[] password = { -1, -1, -1, -1 };
    int[] currNum = { -1, -1, -1, -1 };

    public void OnStart()
    {
        StopAllCoroutines();

        int[][] passwordBooks = { passwordBook1, passwordBook2, passwordBook3, passwordBook4 };
        // Position i uses item passwordLabels[i] or that ID plus 1, and the first one held selects
        // book value [0] or [1]. With neither item the position stays -1, which no dial reading
        // produces.
        int[] passwordLabels = { 10420, 10440, 10430, 10450 };

        for (int i=0; i<password.Length; ++i)
        {
            password[i] = -1;
            for (int j=0; j<2; ++j)
            {
                if (Global.playerInfo.HasItem(passwordLabels[i] + j))
                {
                    password[i] = passwordBooks[i][j];
                    break;
                }
            }
        }

        StartCoroutine("CoroutineUpdate");
    }

    public void OnEnd()
    {
        StopAllCoroutines();
    }

    public void OnCheckValid(EventTriggerMessage message)
    {
        bool valid = true;
        
        for (int i=0; i<currNum.Length; ++i)
        {
            if (currNum[i] != password[i] || password[i] < 0)
            {
                valid = false;
                break;
            }
        }

        message.result = valid ? EventTriggerMessage.ResultOK : EventTriggerMessage.ResultError;
    }

    IEnumerator CoroutineUpdate()
    {
        yield return null;

        int lastNum = -1;
        float lastRotation = dialObject.rotation.y;
        Direction lastDir = Direction.None;
        // Dial numbers per degree; with 60 numbers each one spans 6 degrees.
        float mod = maxDialNum / 360f;

        while (true)
        {   
            yield return null;

            float sign = Mathf.Sign(dialObject.rotation.y);
            // E.g. rotation -45 with no adjustment gives 45 / 6 = 7.5, truncated to 7. A positive
            // rotation is mirrored, so +45 gives 60 - 7 = 53.
            int num = (int)(Mathf.Abs((dialObject.rotation.y + rotationAdj) * mod)) % maxDialNum;

            if (sign > 0f)
            {
                num = maxDialNum - num;
                if (num == maxDialNum)
                    num = 0;
            }
            
            if (lastNum != num)
            {
                // Direction is measured against the rotation at the previous number change.
                Direction dir = dialObject.rotation.y > lastRotation ? Direction.CW : Direction.CCW;

                // Only a reversal shifts the history left and drops the oldest entry; turning the
                // same way keeps overwriting the last one. The code is therefore entered as four
                // stops with reversals between them, e.g. 12, reverse to 40, reverse to 7, reverse
                // to 25.
                if (dir != lastDir && lastDir != Direction.None)
                {
                    for (int i=0; i<currNum.Length-1; ++i)
                        currNum[i] = currNum[i+1];
                }

                currNum[currNum.Length-1] = num;
                lastNum = num;
                lastDir = dir;
                lastRotation = dialObject.rotation.y;

                System.Console.Error.WriteLine(string.Concat(currNum[0], ", ", currNum[1], ", ", currNum[2], ", ", currNum[3], "  /  ", password[0], ", ", password[1], ", ", password[2], ", ", password[3]));

                bool valid = true;
                
                for (int i=0; i<currNum.Length; ++i)
                {
                    if (currNum[i] != password[i] || password[i] < 0)
                    {
                        valid = false;
                        break;
                    }
                }

                if (valid)
                {
                    Sound.SoundManager.instance.PlayAudioBypass("SFX_OBJ_DialLock_Unlock", string.Empty);
                    // Waits one frame after the unlock sound before firing the trigger.
                    yield return null;

                    if (clearTrigger != null && clearTrigger.gameObject.activeInHierarchy == true)
                        clearTrigger.Trigger();

                    break;
                }
            }
        }
    }
}
