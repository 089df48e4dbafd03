/*
 * Tints the chosen graphics to the color block's entry for a selection state, scaled by
 * colorMultiplier, either instantly or by fading over fadeDuration. The graphics come from
 * m_graphics, or from all child Graphic components when that field is null.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GraphicStateTransition : MonoBehaviour
{
    /// <summary>
	/// Selection state.
	/// </summary>
	public enum SelectionState
	{
		Normal,
		Highlighted,
		Pressed,
		Disabled,
	}

    [SerializeField]
    private Graphic[] m_graphics;

    /// <summary>
    /// An empty serialized array is not null, so it is kept and nothing is tinted.
    /// </summary>
    protected Graphic[] Graphics { get { if (m_graphics == null) m_graphics = GetComponentsInChildren<Graphic>(); return m_graphics; } }

    public Selectable.Transition transition = Selectable.Transition.None;
	public ColorBlock colors;
    
	public void DoStateTransition(SelectionState state, bool instant)
	{
		Color tintColor;
		switch (state)
		{
			case SelectionState.Normal:
				tintColor = colors.normalColor;
				break;
			case SelectionState.Highlighted:
				tintColor = colors.highlightedColor;
				break;
			case SelectionState.Pressed:
				tintColor = colors.pressedColor;
				break;
			case SelectionState.Disabled:
				tintColor = colors.disabledColor;
				break;
			default:
				tintColor = Color.black;
				break;
		}

		// On an inactive object nothing changes and the state is not stored.
		if (gameObject.activeInHierarchy)
		{
			switch (transition)
			{
				case Selectable.Transition.None:
					break;
				case Selectable.Transition.ColorTint:
					ColorTween(tintColor * colors.colorMultiplier, instant);
					break;
			}
		}
    }

    void ColorTween(Color targetColor, bool instant)
    {
        foreach(Graphic graphic in Graphics)
            graphic.CrossFadeColor(targetColor, (instant ? 0f : colors.fadeDuration), true, true);
    }
}
