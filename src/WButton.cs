/*
 * Extends the standard Unity Button with localized label text, a focus highlight graphic that
 * fades in on selection and out on deselection, and hover and click sounds. It also replaces the
 * built-in state transition with WGUI helpers that tint the label along with the button. The hover
 * and focus flags kept here decide both when the hover sound plays and which visual state is
 * shown.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class WButton : Button {

    // 文本渐变
    public WGUI.Transition textTransition = WGUI.Transition.ColorTint;
    /// <summary>
    /// When both text and textLanguageID are set, the label is replaced by the localized string in
    /// Awake and again by WButtonTranslation.
    /// </summary>
    public Text text;
    public string textLanguageID;

    // 选择物体
    public Graphic focus;

    // 点击音效
    public string clickSound;

    // 默认选中音效
    public string overSound;

    /// <summary>
    /// True between OnSelect and OnDeselect and cleared on disable. It stops the hover sound from
    /// repeating and counts as highlighted in DoStateTransition.
    /// </summary>
    public bool isFocused {
        get;
        private set;
    }

    public bool isMouseOver {
        get;
        private set;
    }

    /// <summary>
    /// The isPlaying guard keeps edit-mode Awake calls from overwriting the label with a localized
    /// string.
    /// </summary>
    protected override void Awake() {

        base.Awake();

        if (!Application.isPlaying) {
            return;
        }

        if (text != null && !string.IsNullOrEmpty(textLanguageID)) {
            text.text = WGUI.LocalizationText(textLanguageID);
        }
    }

    protected override void OnEnable() {

        base.OnEnable();

        if (!Application.isPlaying) {
            return;
        }

        if (focus != null) {
            // A duration of 0 hides the focus graphic at once on each enable, so a re-enabled
            // button never shows a stale highlight.
            focus.CrossFadeAlpha(0f, 0f, true);
        }
    }

    protected override void OnDisable() {

        base.OnDisable();

        if (!Application.isPlaying) {
            return;
        }

        // Both flags are cleared so the button does not come back highlighted after being hidden
        // while hovered or selected.
        isFocused = false;
        isMouseOver = false;
    }

    public override void OnPointerEnter(PointerEventData eventData) {
        isMouseOver = true;
        // The hover sound is skipped when the button is already selected, because OnSelect has
        // already played the same sound.
        if (!isFocused) {
            WGUI.PlaySound(overSound);
        }
        base.OnPointerEnter(eventData);
    }

    public override void OnPointerExit(PointerEventData eventData) {
        isMouseOver = false;
        base.OnPointerExit(eventData);
    }

    public override void OnPointerClick(PointerEventData eventData) {
        base.OnPointerClick(eventData);
        WGUI.PlaySound(clickSound);
    }

    public override void OnSelect(BaseEventData eventData) {
        isFocused = true;
        WGUI.PlaySound(overSound);
        if (focus != null) {
            // Fades in over 0.5 seconds, while OnDeselect fades out over 0.1 seconds.
            focus.CrossFadeAlpha(1f, 0.5f, true);
        }
        base.OnSelect(eventData);
    }

    public override void OnSubmit(BaseEventData eventData) {
        base.OnSubmit(eventData);
        WGUI.PlaySound(clickSound);
    }

    public override void OnDeselect(BaseEventData eventData) {

        isFocused = false;
        if (focus != null) {
            focus.CrossFadeAlpha(0f, 0.1f, true);
        }

        base.OnDeselect(eventData);
    }

    /// <summary>
    /// Skipped outside play mode and on inactive objects. State priority is Disabled, then Pressed,
    /// then Highlight when focused or hovered, otherwise Normal. The Selected state therefore
    /// becomes Highlight only through isFocused.
    /// </summary>
    protected override void DoStateTransition(SelectionState state, bool instant) {

        if (!Application.isPlaying || !gameObject.activeInHierarchy) {
            return;
        }

        WGUI.State ucState = (state == SelectionState.Disabled) ? WGUI.State.Disabled : (
            (state == SelectionState.Pressed) ? WGUI.State.Pressed : (
            (isFocused || isMouseOver) ? WGUI.State.Highlight : WGUI.State.Normal));

        // The label is tinted with the same ColorBlock as the button, in addition to whichever
        // transition the button itself uses.
        if (textTransition == WGUI.Transition.ColorTint) {
            WGUI.TransitionColorTint(text, ucState, colors, instant);
        }
        switch (transition) {
            case Transition.ColorTint:
                WGUI.TransitionColorTint(targetGraphic, ucState, colors, instant);
                break;
            case Transition.SpriteSwap:
                WGUI.TransitionSpriteSwap(image, ucState, spriteState, instant);
                break;
            case Transition.Animation:
                WGUI.TransitionAnimation(gameObject, ucState, animationTriggers, instant);
                break;
        }
    }


    /// <summary>
    /// Reapplies the localized label on demand, for example after the active language has changed.
    /// </summary>
    public void WButtonTranslation() {
        if (text != null && !string.IsNullOrEmpty(textLanguageID)) {
            text.text = WGUI.LocalizationText(textLanguageID);
        }
    }
}
