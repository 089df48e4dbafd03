/*
 * Swings a pendulum to signal a numeric code, chosen by which code item the player holds. After
 * OnStart, the coroutine raises the pendulum to one side and plays each digit as five swings,
 * where fast and slow swings spell the digit. A tick sound follows each swing, and afterwards the
 * pendulum comes to rest. OnEnd stops the coroutine and straightens the pendulum.
 */
using System.Collections;
using UnityEngine;

public class MetronomePuzzleBehaviour : MonoBehaviour
{
    public GameObject pendulum;
    public string[] passwords;
    public int[] passwordItemIDs;
    /// <summary>
    /// Each digit becomes five swings, '1' fast and '0' slow: 3 is three fast swings followed by
    /// two slow ones.
    /// </summary>
    private string[] signals = new string[]
    {
        "00000", // 0
        "10000", // 1
        "11000", // 2
        "11100", // 3
        "11110", // 4
        "11111", // 5
        "01111", // 6
        "00111", // 7
        "00011", // 8
        "00001", // 9
    };

    public string tickSoundName = string.Empty;

    public void OnStart()
    {
        if (this.pendulum != null)
            this.pendulum.transform.localRotation = Quaternion.identity;
        this.StartCoroutine("CoroutineUpdate");
    }

    public void OnEnd()
    {
        if (this.pendulum != null)
            this.pendulum.transform.localRotation = Quaternion.identity;
        this.StopAllCoroutines();
    }

    IEnumerator CoroutineUpdate()
    {
        yield return new WaitForSeconds(2.0f);
        string password = string.Empty;

        // The first code whose item the player holds is used; passwordItemIDs must be at least as
        // long as passwords.
        for (int i = 0; i < this.passwords.Length; i++)
        {
            if (Global.playerInfo.HasItem(this.passwordItemIDs[i]))
            {
                password = this.passwords[i];
                break;
            }
        }
        if (string.IsNullOrEmpty(password))
        {
            yield break;
        }

        float time = 0.0f;
        float periodTime = 0.0f;
        float rotation = 0;

        // The phase rises at half speed up to π/2, about 3.1 seconds, taking the pendulum from
        // upright to 45 degrees.
        while ((time += Time.deltaTime * 0.5f) < 0.5f * Mathf.PI)
        {
            rotation = 45.0f * Mathf.Sin(time);
            this.pendulum.transform.localRotation = Quaternion.Euler(0, 0, -rotation);
            yield return null;
        }
        time = 0.5f * Mathf.PI;
        rotation = 45.0f * Mathf.Sin(time);
        this.pendulum.transform.localRotation = Quaternion.Euler(0, 0, -rotation);
        yield return new WaitForSeconds(1.0f);

        if (string.IsNullOrEmpty(this.tickSoundName) == false)
        {
            Global.soundManager.PlayAudioBypass(this.tickSoundName, this.gameObject.name);
        }
        for (int i = 0; i < password.Length; ++i)
        {
            // Code characters must be '0' to '9', since the digit indexes signals.
            int digit = password[i] - '0';

            for (int j = 0; j < this.signals[digit].Length; j++)
            {
                // Each swing advances the sine phase by π, carrying the pendulum from one
                // 45-degree side to the other; at speed 3 that takes about 1.05 seconds, at speed
                // 1 about 3.14.
                float speed = (this.signals[digit][j] == '1') ? 3.0f : 1.0f;
                while (periodTime < Mathf.PI)
                {
                    time += speed * Time.deltaTime;
                    periodTime += speed * Time.deltaTime;
                    rotation = 45.0f * Mathf.Sin(time);

                    this.pendulum.transform.localRotation = Quaternion.Euler(0, 0, -rotation);
                    yield return null;
                }

                if (string.IsNullOrEmpty(this.tickSoundName) == false)
                {
                    Global.soundManager.PlayAudioBypass(this.tickSoundName, this.gameObject.name);
                }
                // Phase left over past π carries into the next swing, so the rhythm does not drift
                // with frame time.
                periodTime -= Mathf.PI;
            }
        }
        yield return new WaitForSeconds(1.0f);
        // Eases back to upright and keeps running until OnEnd stops the coroutine.
        while (true)
        {
            this.pendulum.transform.localRotation = Quaternion.Lerp(this.pendulum.transform.localRotation, Quaternion.identity, Time.deltaTime * 1.0f);
            yield return null;
        }
    }
}
