/*
 * Selectable scrolling text panel that, once selected, keeps arrow navigation to itself and
 * scrolls its ScrollRect instead. A per-frame coroutine sets the velocity from arrow or WASD keys,
 * and left clicks on the prev or next markers nudge the content. The select and pointer handlers
 * update isFocused and isMouseOver, and DoStateTransition reads them to tint the label and the
 * target graphic. The focus graphic and markers fade in on select and out on deselect, and SetText
 * fills textContent and sizes it to its wrapped height.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class WTextView : Selectable
{
    //=========================================================================
    /* 公開変数 */
    public ScrollRect scrollRect;
    /// <summary>
    /// textContent is the body text that SetText fills and sizes; text is the label that is
    /// localized and tinted.
    /// </summary>
    public Text textContent;
    public Text text;
    public string textLanguageID;
    public WGUI.Transition textTransition = WGUI.Transition.ColorTint;
    /// <summary>
    /// Picks which keys the coroutine watches: up/down and W/S, or left/right and A/D.
    /// </summary>
    public TEXTVIER_DIRECTION textviewdir = TEXTVIER_DIRECTION.TEXTVIER_DIRECTION_VERTICAL;
    public Image prev;
    public Image next;
    public Graphic focus;
    //=========================================================================

    //=========================================================================
    /* ゲッター */
    public bool isFocused { get; private set; }
    public bool isMouseOver { get; private set; }
    //=========================================================================

    protected override void Awake(){
        base.Awake();
        if(!Application.isPlaying){ return; }

        if(text != null && !string.IsNullOrEmpty(textLanguageID)){
            text.text = WGUI.LocalizationText(textLanguageID);
        }
    }

    //=========================================================================
    // オブジェクト
    //=========================================================================
    protected override void OnEnable(){
        base.OnEnable();
        if(!Application.isPlaying){ return; }

        // The focus graphic and markers start hidden with no fade, then the key-polling coroutine
        // is started by name.
        DoTransitionFocusState(false, true);
        StartCoroutine("CoroutineUpdateKey");
    }
    protected override void OnDisable(){
        base.OnDisable();
        if(!Application.isPlaying){ return; }

        StopCoroutine("CoroutineUpdateKey");

        // Clears both flags so a re-enabled view starts unfocused and not hovered.
        isFocused = false;
        isMouseOver = false;
    }

    //=========================================================================
    // ナビゲーション
    //=========================================================================
    public override Selectable FindSelectableOnDown(){
        // While focused, returning null keeps move events from leaving the view, so the arrow keys
        // only scroll it.
        return isFocused ? null : base.FindSelectableOnDown();
    }
    public override Selectable FindSelectableOnLeft(){
        return isFocused ? null : base.FindSelectableOnLeft();
    }
    public override Selectable FindSelectableOnRight(){
        return isFocused ? null : base.FindSelectableOnRight();
    }
    public override Selectable FindSelectableOnUp(){
        return isFocused ? null : base.FindSelectableOnUp();
    }

    //=========================================================================
    // マウスとタッチ
    //=========================================================================
    #region PointerEvent
    public override void OnPointerEnter (PointerEventData eventData){
        isMouseOver = true;
        base.OnPointerEnter(eventData);
    }
    public override void OnPointerExit(PointerEventData eventData){
        isMouseOver = false;
        base.OnPointerExit(eventData);
    }
    public override void OnPointerDown(PointerEventData eventData){
        // Other buttons return at once, neither scrolling nor reaching the base press handling.
        if(eventData.button != PointerEventData.InputButton.Left){ return; }

        if(scrollRect != null && scrollRect.content != null){
            if(prev != null && RectTransformUtility.RectangleContainsScreenPoint(prev.rectTransform, eventData.position, eventData.pressEventCamera)){
                // prev moves the content by -scrollSensitivity on y and sets a velocity so it
                // keeps gliding. Mathf.Sign fixes the speed at 200, so sensitivity 10 gives a
                // 10-unit jump and a velocity of (0,-200); next does the mirror image.
                scrollRect.content.localPosition = scrollRect.content.localPosition + new Vector3(0, -scrollRect.scrollSensitivity, 0);
                scrollRect.velocity = new Vector2(0, -Mathf.Sign(scrollRect.scrollSensitivity)*200);
            }else if(next != null && RectTransformUtility.RectangleContainsScreenPoint(next.rectTransform, eventData.position, eventData.pressEventCamera)){
                scrollRect.content.localPosition = scrollRect.content.localPosition + new Vector3(0, scrollRect.scrollSensitivity, 0);
                scrollRect.velocity = new Vector2(0, Mathf.Sign(scrollRect.scrollSensitivity)*200);
            }
        }

        base.OnPointerDown(eventData);
    }
    #endregion//PointerEvent

    #region SelectEvent
    public override void OnSelect(BaseEventData eventData){
        // isFocused is set before the fade and the base call, because the base evaluates the
        // selection state and so reaches DoStateTransition, which reads it.
        isFocused = true;
        DoTransitionFocusState(isFocused, false);
        base.OnSelect(eventData);
    }

    public override void OnDeselect(BaseEventData eventData){
        isFocused = false;
        DoTransitionFocusState(isFocused, false);
        base.OnDeselect(eventData);
    }
    #endregion//SelectEvent

    //=========================================================================
    // テキスト
    //=========================================================================
    public void SetText(string str){
        if(scrollRect == null || scrollRect.viewport == null || textContent == null){ return; }

        // The text is first laid out at the viewport's bounds so that preferredHeight wraps at
        // that width, and the height is then set to it. For example, a 300-wide viewport with a
        // preferred height of 640 gives sizeDelta (300, 640).
        var bound = RectTransformUtility.CalculateRelativeRectTransformBounds(scrollRect.viewport);
        textContent.rectTransform.localPosition = bound.min;
        textContent.rectTransform.sizeDelta = bound.size;

        textContent.text = str;

        var newSizeDelta = new Vector2(bound.size.x, textContent.preferredHeight);
        textContent.rectTransform.sizeDelta = newSizeDelta;
    }
    public string GetText(){
        return textContent != null ? textContent.text : string.Empty;
    }

    //=========================================================================
    // ビジュアル
    //=========================================================================
    protected override void DoStateTransition(SelectionState state, bool instant){
        if(!Application.isPlaying || !gameObject.activeInHierarchy){
            return;
        }

        // The label's state is 1 when the view is focused or hovered, and 0 otherwise.
        var textState = (WGUI.State)( (isFocused || isMouseOver) ? 1 : 0);
        if(textTransition == WGUI.Transition.ColorTint){
            WGUI.TransitionColorTint(text, textState, colors, instant);
        }

        // The target graphic uses 2 when focused and hovered, 1 when only hovered, and 0
        // otherwise, so focus alone shows as 0.
        var targetState = (WGUI.State)( (isFocused && isMouseOver) ? 2 : isMouseOver ? 1 : 0);

        switch(transition) {
        case Selectable.Transition.ColorTint:
            WGUI.TransitionColorTint (targetGraphic, targetState, colors, instant);
            break;
        case Selectable.Transition.SpriteSwap:
            WGUI.TransitionSpriteSwap (targetGraphic != null ? targetGraphic.GetComponent<Image> () : null, targetState, spriteState, instant);
            break;
        case Selectable.Transition.Animation:
            WGUI.TransitionAnimation(gameObject, targetState, animationTriggers, instant);
            break;
        }
    }
    protected void DoTransitionFocusState(bool onFocus, bool instant){
        // ignoreTimeScale is true, so fades run even with the time scale at zero. instant gives
        // zero duration; otherwise fading in takes 0.5 s and fading out 0.1 s.
        if(focus != null){
            if(onFocus){
                focus.CrossFadeAlpha(1, instant ? 0 : 0.5f, true);
            }else{
                focus.CrossFadeAlpha(0, instant ? 0 : 0.1f, true);
            }
        }
        if(prev != null){
            if(onFocus){
                prev.CrossFadeAlpha(1, instant ? 0 : 0.5f, true);
            }else{
                prev.CrossFadeAlpha(0, instant ? 0 : 0.1f, true);
            }
        }
        if(next != null){
            if(onFocus){
                next.CrossFadeAlpha(1, instant ? 0 : 0.5f, true);
            }else{
                next.CrossFadeAlpha(0, instant ? 0 : 0.1f, true);
            }
        }
    }

    //=========================================================================
    /* コルーチン */
    IEnumerator CoroutineUpdateKey(){
        yield return null;

        while(true){
            // While the view is focused, a held key resets the velocity every frame, so scrolling
            // stays steady until release. Up or left wins when both directions are held.
            if(isFocused && scrollRect != null && scrollRect.content != null){
                if(textviewdir == TEXTVIER_DIRECTION.TEXTVIER_DIRECTION_VERTICAL){
                    if(Input.GetKey(KeyCode.UpArrow) || Input.GetKey(KeyCode.W)){
                        // Speed is ten times scrollSensitivity; for example, 3 gives (0,-30) for
                        // up and (0,30) for down. The horizontal keys follow the same rule, with
                        // left positive.
                        scrollRect.velocity = new Vector2(0, -scrollRect.scrollSensitivity*10);
                    }else if(Input.GetKey(KeyCode.DownArrow) || Input.GetKey(KeyCode.S)){
                        scrollRect.velocity = new Vector2(0, scrollRect.scrollSensitivity*10);
                    }
                }
                if(textviewdir == TEXTVIER_DIRECTION.TEXTVIRE_DIRECTION_HORIZONTAL){
                    if(Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.A)){
                        scrollRect.velocity = new Vector2(scrollRect.scrollSensitivity*10, 0);
                    }else if(Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.D)){
                        scrollRect.velocity = new Vector2(-scrollRect.scrollSensitivity*10, 0);
                    }
                }
            }
            yield return null;
        }
    }
}
