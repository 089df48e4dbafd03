/*
 * Fades a CanvasGroup's alpha in or out with a repeating 0.01-second invoke. It activates the
 * object when fading in and deactivates it once a fade out passes zero. While any fade with
 * blockEventSystem is running, the static counter runned keeps the current EventSystem disabled,
 * shared across all instances. The first fade to start disables it and the last to stop re-enables
 * it. Calling FadeIn or FadeOut during a running fade only redirects it; StopFade or completion
 * releases the counter.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class WCanvasGroupCrossFader : MonoBehaviour {

    public enum State {
        None,
        FadeIn,
        FadeOut,
    }

    CanvasGroup canvasGroup;

    State mState = State.None;
    bool mIsBusy = false;

    public float fadeInSpeed = 1f;
    public float fadeOutSpeed = 1f;
    public bool blockEventSystem = true;

    /// <summary>
    /// Count of in-progress fades that block input, across all instances. eventSystem is the
    /// instance disabled when the count went from 0 to 1.
    /// </summary>
    static int runned = 0;
    public static EventSystem eventSystem;

    /// <summary>
    /// The setter is empty, so state only changes through the methods of this class.
    /// </summary>
    public State state {
        get {
            return mState;
        }
        private set {
        }
    }

    public bool isBusy {
        get {
            return mIsBusy;
        }
        private set {
        }
    }

    void Awake() {
        InitCanvasGroup();
    }

    /// <summary>
    /// A busy object destroyed mid-fade gives back its share of runned, so input is re-enabled when
    /// it was the last blocker.
    /// </summary>
    void OnDestroy() {
        if (mIsBusy && blockEventSystem) {
            runned--;
            if (runned == 0 && eventSystem != null) {
                eventSystem.enabled = true;
            }
        }
        mIsBusy = false;
        mState = State.None;
    }

    /// <summary>
    /// The checks run in order. A fade-in already in progress is ignored. A group at full alpha is
    /// only activated. A busy fader is redirected while its running invoke continues. Only an idle
    /// fader starts a new invoke and takes a blocking count.
    /// </summary>
    public void FadeIn() {

        InitCanvasGroup();

        if (canvasGroup == null) {
            return;
        }

        if (mState == State.FadeIn) {
            return;
        }

        if (canvasGroup.alpha > 1f - Mathf.Epsilon) {
            canvasGroup.gameObject.SetActive(true);
            return;
        }

        if (mIsBusy) {
            mState = State.FadeIn;
            return;
        }

        mIsBusy = true;
        mState = State.FadeIn;
        canvasGroup.blocksRaycasts = false;
        if (blockEventSystem) {
            runned++;
            if (runned == 1) {
                if (EventSystem.current != null) {
                    eventSystem = EventSystem.current;
                    eventSystem.enabled = false;
                }
            }
        }

        // Each tick adds 0.01 × fadeInSpeed to alpha. With a speed of 1, going from 0 to 1 takes
        // about 100 ticks.
        InvokeRepeating("InvokeUpdateFade", 0.01f, 0.01f);
    }

    public void FadeOut() {

        InitCanvasGroup();

        if (canvasGroup == null) {
            return;
        }

        if (mState == State.FadeOut) {
            return;
        }

        // A group already at zero alpha is only deactivated, with no timer or blocking count.
        if (canvasGroup.alpha < Mathf.Epsilon) {
            canvasGroup.gameObject.SetActive(false);
            return;
        }

        if (mIsBusy) {
            mState = State.FadeOut;
            return;
        }

        mIsBusy = true;
        mState = State.FadeOut;
        canvasGroup.blocksRaycasts = false;
        if (blockEventSystem) {
            runned++;
            if (runned == 1) {
                if (EventSystem.current != null) {
                    eventSystem = EventSystem.current;
                    eventSystem.enabled = false;
                }
            }
        }

        InvokeRepeating("InvokeUpdateFade", 0.01f, 0.01f);
    }

    /// <summary>
    /// Does nothing when idle, so an extra call cannot push runned below the number of running
    /// fades. Raycasts, which are turned off for the fade, are restored here.
    /// </summary>
    public void StopFade() {

        if (!mIsBusy) {
            return;
        }

        canvasGroup.blocksRaycasts = true;
        if (blockEventSystem) {
            runned--;
            if (runned == 0) {
                if (eventSystem != null) {
                    eventSystem.enabled = true;
                }
            }
        }

        mIsBusy = false;
        mState = State.None;

        CancelInvoke("InvokeUpdateFade");
    }

    public void InvokeUpdateFade() {

        if (!mIsBusy) {
            return;
        }

        bool completed = false;

        switch (mState) {
            case State.None:
                completed = true;
                break;
            case State.FadeIn: {
                if (!gameObject.activeSelf) {
                    gameObject.SetActive(true);
                }
                // Alpha is clamped to 1, but completion uses the unclamped sum. For example, at
                // 0.995 with speed 1 the sum is 1.005, so alpha is set to 1 and the fade stops on
                // this tick.
                float alpha = canvasGroup.alpha + 0.01f * fadeInSpeed;
                canvasGroup.alpha = Mathf.Min(alpha, 1f);
                if (alpha > 1f) {
                    completed = true;
                }
                break;
            }
            case State.FadeOut: {
                // Completion comes only once the sum drops below 0. The object is then
                // deactivated, matching the activation done by FadeIn.
                float alpha = canvasGroup.alpha - 0.01f * fadeOutSpeed;
                canvasGroup.alpha = Mathf.Max(alpha, 0f);
                if (alpha < 0f) {
                    completed = true;
                    if (gameObject.activeSelf) {
                        gameObject.SetActive(false);
                    }
                }
                break;
            }
        }

        if (completed) {
            StopFade();
        }
    }

    /// <summary>
    /// Looks up the CanvasGroup only once. An object that starts inactive begins at alpha 0, so its
    /// first FadeIn rises from invisible.
    /// </summary>
    void InitCanvasGroup() {
        if (canvasGroup != null) {
            return;
        }
        canvasGroup = GetComponent<CanvasGroup>();
        if (canvasGroup != null && !gameObject.activeSelf) {
            canvasGroup.alpha = 0f;
            canvasGroup.blocksRaycasts = true;
        }
    }

    /// <summary>
    /// Returns 0 when there is no CanvasGroup, the same as a fully faded-out group.
    /// </summary>
    public float GetAlpha() {
        return canvasGroup != null ? canvasGroup.alpha : 0f;
    }

    public void SetAlpha(float alpha) {
        if (canvasGroup != null) {
            canvasGroup.alpha = alpha;
        }
    }
}
