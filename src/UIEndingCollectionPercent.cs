/*
 * Animates an ending-collection percentage. SetPercent resets the number and gauge to zero, then a
 * coroutine counts up one percent per speed seconds. The full-completion effect replaces the
 * normal one at 100.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class UIEndingCollectionPercent : MonoBehaviour 
{
    public UIImageNumbers uiImageNumbers;
    public GameObject effect0;
    public GameObject effect1;

    public float speed = 0.2f;

    public Image gaugeImage;

    private int mPercent;

    void OnDisable()
    {
        StopCoroutine("UpdateGuage");
    }

    public void SetPercent(int percent)
    {
        mPercent = percent;

        effect0.SetActive(!(mPercent == 100));
        effect1.SetActive(mPercent == 100);

        uiImageNumbers.SetValue(0);
        gaugeImage.fillAmount = 0.0f;
        StartCoroutine("UpdateGuage");
    }

    IEnumerator UpdateGuage()
    {
        int per = 0;

        // With mPercent 50 and speed 0.2 this makes 51 steps, about 10.2 seconds. A negative
        // percent never enters the loop and stays at 0.
        while (per <= mPercent)
        {
            uiImageNumbers.SetValue(per);
            gaugeImage.fillAmount = (per / 100.0f);

            yield return new WaitForSeconds(speed);

            // Breaking here, after the wait, leaves the final value on screen without going one
            // step past it.
            if (per == mPercent)
            {
                break;
            } 

            per++;
        }
    }
}
