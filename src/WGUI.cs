/*
 * Shared helpers for the custom UI controls. They localize a key through Global.stringManager,
 * play UI sounds through Global.soundManager, and map a four-value State to a color tint, sprite
 * swap or animator trigger. WButton picks the State, and these methods apply it to the target.
 */
using UnityEngine;
using UnityEngine.UI;

public static class WGUI {

    /// <summary>
    /// Used by WButton.textTransition to decide whether the label is tinted along with the button.
    /// </summary>
    public enum Transition {
        None,
        ColorTint,
    }

    public enum State {
        Normal,
        Highlight,
        Pressed,
        Disabled,
    }

    /// <summary>
    /// Without a string manager, the key itself is returned, so labels show the raw ID rather than
    /// nothing.
    /// </summary>
    public static string LocalizationText(string text) {
        if (Global.stringManager != null) {
            return Global.stringManager.GetString(text);
        }
        return text;
    }

    /// <summary>
    /// Null or empty names and a missing sound manager are ignored, which lets buttons leave
    /// clickSound or overSound unset.
    /// </summary>
    public static void PlaySound(string soundName) {
        if (string.IsNullOrEmpty(soundName)) {
            return;
        }
        if (Global.soundManager != null) {
            Global.soundManager.PlayAudioUI(soundName, string.Empty);
        }
    }

    public static void TransitionColorTint(Graphic target, State state, ColorBlock colorBlock, bool instant) {

        if (target == null) {
            return;
        }

        // Picks the ColorBlock entry for the state and scales it by colorMultiplier, as the
        // standard Unity tint does.
        Color tintColor = (state == State.Disabled)   ? colorBlock.disabledColor : (
                          (state == State.Pressed)    ? colorBlock.pressedColor : (
                          (state == State.Highlight)  ? colorBlock.highlightedColor : colorBlock.normalColor));

        tintColor *= colorBlock.colorMultiplier;

        // The fade ignores time scale and includes alpha. Passing 0 when instant is set applies
        // the color immediately.
        target.CrossFadeColor(tintColor, instant ? 0f : colorBlock.fadeDuration, true, true);
    }

    public static void TransitionSpriteSwap(Image image, State state, SpriteState spriteState, bool instant) {

        if (image == null) {
            return;
        }

        // Normal maps to a null override, so the Image falls back to its own assigned sprite.
        Sprite newSprite = (state == State.Disabled)   ? spriteState.disabledSprite : (
                           (state == State.Pressed)    ? spriteState.pressedSprite : (
                           (state == State.Highlight)  ? spriteState.highlightedSprite : null));

        image.overrideSprite = newSprite;
    }

    public static void TransitionAnimation(GameObject obj, State state, AnimationTriggers animationTriggers, bool instant) {

        Animator animation = obj.GetComponent<Animator>();
        if (animation == null || !animation.enabled || animation.runtimeAnimatorController == null) {
            return;
        }

        string triggerName = (state == State.Disabled)   ? animationTriggers.disabledTrigger : (
                             (state == State.Pressed)    ? animationTriggers.pressedTrigger : (
                             (state == State.Highlight)  ? animationTriggers.highlightedTrigger : animationTriggers.normalTrigger));

        // All four triggers are reset before the new one is set, so a trigger left pending from an
        // earlier state cannot fire after this one.
        if (!string.IsNullOrEmpty(triggerName)) {
            animation.ResetTrigger(animationTriggers.normalTrigger);
            animation.ResetTrigger(animationTriggers.pressedTrigger);
            animation.ResetTrigger(animationTriggers.highlightedTrigger);
            animation.ResetTrigger(animationTriggers.disabledTrigger);
            animation.SetTrigger(triggerName);
        }
    }
}
