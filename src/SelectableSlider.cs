/*
 * Wraps a SliderEx so group navigation can adjust it: submit and deselect are passed on to the
 * inner slider, and left/right become value steps instead of moves.
 */
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SelectableSlider : SelectableEx
{
    public SliderEx slider;

    public override void OnSubmit(BaseEventData eventData)
    {
        if (!interactable)
            return;

        slider.OnSelect(eventData);
        base.OnSubmit(eventData);
    }

    public override void OnSelect(BaseEventData eventData)
    {
        if (!interactable)
            return;

        base.OnSelect(eventData);
    }

    public override void OnDeselect()
    {
        base.OnDeselect();
        slider.OnDeselect(null);
    }

    public override Selectable FindSelectableOnLeft()
    {
        // Steps by a tenth of the range, so a 0..1 slider moves 0.1 per press; returning null
        // keeps focus here.
        if (!IsSubmit) return null;
        slider.value -= ((slider.maxValue - slider.minValue) * 0.1f);

        return null;
    }

    public override Selectable FindSelectableOnRight()
    {
        if (!IsSubmit) return null;
        slider.value += (slider.maxValue - slider.minValue) * 0.1f;

        return null;
    }
}
