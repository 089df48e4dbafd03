/*
 * Shows a monologue message that hides itself after five seconds. SetText sizes the text, bubble
 * and background to the message, plays the show state and restarts the hide timer. Hide, or the
 * timer running out, plays the hide state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class MonologueMessageBarBehaviour : MonoBehaviour 
{
    public Text text;
    public GameObject bubble;
    public RectTransform background;

    public string showStateName;
    public string hideStateName;

    RectTransform rectTransform;
    Animator animator;

    void Awake()
    {
        rectTransform = GetComponent<RectTransform>();
        animator = GetComponent<Animator>();
    }
	
    public void SetText(string message, bool mute = false)
    {
        // The timer is started by name below, so stopping it by name here resets it; each new
        // message gets a full five seconds.
        StopCoroutine("CoroutineHide");

        if (string.IsNullOrEmpty(message))
        {
            Hide();
            return;
        }

        if (text != null)
        {
            text.text = message;
        }

        #region rect
        Vector2 size = Vector2.zero;
        size.x = rectTransform.rect.width;
        size.y = rectTransform.rect.height;

        if (rectTransform != null)
        {
            // Text width is capped at the bar's width. With a preferred width of 300 in an
            // 800-wide bar, the text is 300 wide, the bubble sits at x -150 and the background
            // becomes 500 wide.
            size.x = Mathf.Min(text.preferredWidth, rectTransform.rect.width);
            size.y = rectTransform.rect.height;

            text.transform.GetComponent<RectTransform>().sizeDelta = size;
        }
        if (bubble != null)
        {
            Vector3 pos = bubble.transform.localPosition;
            pos.x = Mathf.Min(text.preferredWidth, rectTransform.rect.width) * -0.5f;
            bubble.transform.localPosition = pos;
        }
        if (background != null)
        {
            size.x += 200;
            // The background keeps its own height; only its width follows the text.
            size.y = background.transform.GetComponent<RectTransform>().sizeDelta.y;

            background.transform.GetComponent<RectTransform>().sizeDelta = size;
            
        }
        #endregion

        if (!string.IsNullOrEmpty(showStateName))
        {
            animator.enabled = true;
            // Playing on layer 0 at normalized time 0 restarts the show animation even if it is
            // already playing.
            animator.Play(showStateName, 0, 0);
        }

        if (!mute)
        {
            WGUI.PlaySound("SFX_System_Message");
        }

        StartCoroutine("CoroutineHide", 5f);
    }

    public void Hide()
    {
        StopCoroutine("CoroutineHide");

        if (!string.IsNullOrEmpty(hideStateName))
        {
            animator.enabled = true;
            animator.Play(hideStateName);
        }
    }

    IEnumerator CoroutineHide(float duration)
    {
        yield return new WaitForSeconds(duration);

        if (!string.IsNullOrEmpty(hideStateName))
        {
            animator.enabled = true;
            animator.Play(hideStateName);
        }
    }
}
