/*
 * Extends Unity's Toggle so that a text label, a focus graphic and the check mark follow one
 * shared visual state. Pointer enter and exit, and select and deselect, update isMouseOver and
 * isFocused before calling the base handler, so the state transition the base starts reads the new
 * flags. DoStateTransition combines those flags with isOn and interactable into one WGUI state and
 * passes it to WGUI helpers. Everything is skipped outside play mode.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class WToggle : Toggle {
  public Text text;
  public string textLanguageID;
  public WGUI.Transition textTransition = WGUI.Transition.ColorTint;
  public Graphic focus;
  public string clickSound;


  public bool isFocused { get; private set; }
  public bool isMouseOver { get; private set; }


  protected override void Awake() {
    base.Awake();
    if ( !Application.isPlaying )
      return;

    // Localization
    if ( text != null && !string.IsNullOrEmpty( textLanguageID ) ) {
      text.text = WGUI.LocalizationText( textLanguageID );
    }

    // Update control state on toggle change
    onValueChanged.AddListener((bool on) => {
      // Changing isOn alone does not change the selection state, so this listener re-applies the
      // current state to make checking and unchecking show at once.
      DoStateTransition(currentSelectionState, false);
    });
  }

  protected override void OnEnable() {
    base.OnEnable();
    if ( !Application.isPlaying )
      return;
    
    // Hide focus graphic
    if ( focus != null ) {
      // A zero duration hides the focus graphic at once, so a re-enabled toggle never starts with
      // a leftover highlight.
      focus.CrossFadeAlpha( 0, 0, true );
    }
  }


  protected override void OnDisable() {
    base.OnDisable();
    if ( !Application.isPlaying )
      return;

    // Clear states
    isFocused = false;
    isMouseOver = false;
  }


  public override void OnPointerEnter( PointerEventData eventData ) {
    isMouseOver = true;
    base.OnPointerEnter( eventData );
  }


  public override void OnPointerExit( PointerEventData eventData ) {
    isMouseOver = false;
    base.OnPointerExit( eventData );
  }


  public override void OnPointerClick( PointerEventData eventData ) {
    base.OnPointerClick( eventData );
    WGUI.PlaySound( clickSound );
  }


  public override void OnSelect( BaseEventData eventData ) {
    // Focus
    isFocused = true;

    // Show focus graphic fade
    if ( focus != null ) {
      // Fades in over half a second but out over 0.1s in OnDeselect. The true argument ignores
      // time scale, so the fade still runs while the game is paused.
      focus.CrossFadeAlpha( 1, 0.5f, true );
    }

    base.OnSelect( eventData );
  }


  public override void OnDeselect( BaseEventData eventData ) {
    // Focus
    isFocused = false;

    // Hide focus graphic fast
    if ( focus != null ) {
      focus.CrossFadeAlpha( 0, 0.1f, true );
    }

    base.OnDeselect( eventData );
  }


  protected override void DoStateTransition( SelectionState state, bool instant ) {
    // Require in play mode and active
    if ( !Application.isPlaying || !gameObject.activeInHierarchy )
      return;

    // Determine our WGUI state
    WGUI.State transitionState;
    // The order of tests sets priority: disabled beats checked, and checked beats focus or hover.
    // For example, a checked toggle under the mouse shows Highlighted, not Hover.
    if ( !interactable || ( state == SelectionState.Disabled ) ) {
      transitionState = WGUI.State.Disabled;
    } else if ( isOn ) {
      transitionState = WGUI.State.Highlight;
    } else if ( isFocused || isMouseOver ) {
      transitionState = WGUI.State.Highlight;
    } else {
      transitionState = WGUI.State.Normal;
    }

    // Transition text
    if ( textTransition == WGUI.Transition.ColorTint ) {
      WGUI.TransitionColorTint( text, transitionState, colors, instant );
    }

    // Transition graphic
    switch ( transition ) {
      case Transition.ColorTint:
        WGUI.TransitionColorTint( targetGraphic, transitionState, colors, instant );
        break;
      case Transition.SpriteSwap:
        WGUI.TransitionSpriteSwap( image, transitionState, spriteState, instant );
        break;
      case Transition.Animation:
        WGUI.TransitionAnimation( gameObject, transitionState, animationTriggers, instant );
        break;
    }

    // Transition toggle graphic (WGUI only uses color tint)
    if ( toggleTransition == ToggleTransition.Fade ) {
      // The check mark gets the same state tint only when its transition is Fade.
      WGUI.TransitionColorTint( graphic, transitionState, colors, instant );
    }
  }
}
