/*
 * Hides the left and right panels on disable and shows them again one frame after enable.
 */
using UnityEngine;
using System.Collections;

public class UIProvision : MonoBehaviour {

    public RectTransform leftRectTransform;
    public RectTransform rightRectTransform;

    void OnEnable()
    {
        // Started by name so that OnDisable can stop it with the same string.
        StartCoroutine("Resize");
    }

    void OnDisable()
    {
        StopCoroutine("Resize");

        leftRectTransform.gameObject.SetActive(false);
        rightRectTransform.gameObject.SetActive(false);
    }

    IEnumerator Resize()
    {
        yield return null;

        leftRectTransform.gameObject.SetActive(true);
        rightRectTransform.gameObject.SetActive(true);
    }
}
