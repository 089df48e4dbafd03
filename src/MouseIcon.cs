/*
 * The in-game pointer drawn by the UI (GameManager.mouse). It follows the mouse, or stays at the
 * screen centre while the last input came from a pad. While an object is dragged the drag code
 * places it on the dragged object (SetDragPos) and it stops following. SetIcon picks its sprite
 * by Icon; SetVisible shows or hides it. The system cursor is CursorManager, not this.
 */
using UnityEngine;
using UnityEngine.UI;

public class MouseIcon : MonoBehaviour
{
	public enum Icon
	{
		normal,
		dial_grip,
	}

	public Image image;
	/// <summary>
	/// One sprite per Icon, in the enum's order.
	/// </summary>
	public Sprite[] icons;

	bool isDragging;
	Vector3 position;

	void Awake()
	{
		position = new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0.0f);
	}

	void Update()
	{
		if (!isDragging)
		{
			if (WDStandaloneInputCheckup.Instance.IsJoyPadState)
				position = new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0.0f);
			else
				position = Input.mousePosition;
		}
		if (image != null)
			image.rectTransform.position = position;
	}

	public void SetVisible(bool visible)
	{
		if (image != null)
			image.enabled = visible;
		if (!visible)
			SetDragState(false);
	}

	public Vector3 GetPos()
	{
		return position;
	}

	/// <summary>
	/// Ending a drag also puts the normal icon back.
	/// </summary>
	public void SetDragState(bool dragging)
	{
		isDragging = dragging;
		if (!dragging)
			SetIcon((int)Icon.normal);
	}

	public void SetDragPos(Vector3 screenPosition)
	{
		isDragging = true;
		position = screenPosition;
	}

	public void SetIcon(int icon)
	{
		if (image != null && icons != null && icon >= 0 && icon < icons.Length)
			image.sprite = icons[icon];
	}
}
