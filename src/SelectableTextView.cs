/*
 * Turns directional navigation into scroll velocity on a ScrollRect, so pad or keys scroll the
 * text instead of moving focus.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectableTextView : SelectableEx
{
    [Header("텍스트 뷰")]
    public ScrollRect scrollRect;
    public Text textContent;
    
    // 밑
    public override Selectable FindSelectableOnDown()
    {
        // Speed is ten times scrollSensitivity, so sensitivity 1 gives 10 units per second, and
        // each direction acts only if the ScrollRect allows that axis; returning null keeps focus.
        if (scrollRect.vertical)
            scrollRect.velocity = new Vector2(0, scrollRect.scrollSensitivity * 10);
        return null;
    }

    public override Selectable FindSelectableOnUp()
    {
        if (scrollRect.vertical)
            scrollRect.velocity = new Vector2(0, -scrollRect.scrollSensitivity * 10);
        return null;
    }

    public override Selectable FindSelectableOnRight()
    {
        if (scrollRect.horizontal)
            scrollRect.velocity = new Vector2(-scrollRect.scrollSensitivity * 10, 0);

        return null;
    }

    public override Selectable FindSelectableOnLeft()
    {
        if (scrollRect.horizontal)
            scrollRect.velocity = new Vector2(+scrollRect.scrollSensitivity * 10, 0);

        return null;
    }
}
