/*
 * A Slider whose select, deselect, pointer-down and drag handling can be switched off through
 * SetInteractive, apart from the inherited interactable flag.
 */
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SliderEx : Slider
{
    /// <summary>
    /// Starts true; when false only these handlers are blocked, so setting value from code, as
    /// SelectableSlider does, still moves the slider.
    /// </summary>
    private bool mInteractive = true;

    public void SetInteractive(bool state)
    {
        mInteractive = state;
    }

    public override void OnSelect(BaseEventData eventData)
    {
        if(mInteractive)
            base.OnSelect(eventData);
    }

    public override void OnDeselect(BaseEventData eventData)
    {
        if (mInteractive)
            base.OnDeselect(eventData);
    }

    public override void OnPointerDown(PointerEventData eventData)
    {
        if (mInteractive)
            base.OnPointerDown(eventData);
    }

    public override void OnDrag(PointerEventData eventData)
    {
        if (mInteractive)
            base.OnDrag(eventData);
    }

    public override void OnInitializePotentialDrag(PointerEventData eventData)
    {
        if (mInteractive)
            base.OnInitializePotentialDrag(eventData);
    }
}
