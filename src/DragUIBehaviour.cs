/*
 * Lets a UI image be dragged by creating a copy icon on the nearest parent canvas. The icon
 * follows the pointer until the drag ends or this object is disabled. OnBeginDrag builds the icon,
 * OnDrag moves it, and OnEndDrag and OnDisable destroy it and show the original image again.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DragUIBehaviour : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler {

	public bool 		_drag_on_surfaces;
	public bool 		_drag_visible_image = false;
	private GameObject 	_dragging_icon;
	private RectTransform 	_dragging_plane;
	private Image		_original_image;
	
	public void OnBeginDrag(PointerEventData eventData) 
	{
		// Without a canvas no icon is made, so OnDrag and OnEndDrag do nothing for this drag.
		Canvas canvas = gameObject.FindInParents<Canvas>();
		_original_image = GetComponent<Image>();
		
		if (canvas == null)
			return;
		
		// We have clicked something that can be dragged.
		// What we want to do is create an icon for this.
		_dragging_icon = new GameObject("UI_Icon");
		
		_dragging_icon.transform.SetParent (canvas.transform, false);
		// Last sibling draws the icon above the canvas's other children.
		_dragging_icon.transform.SetAsLastSibling();

		Image image = _dragging_icon.AddComponent<Image>();

		CanvasGroup canvasGroup = _dragging_icon.AddComponent<CanvasGroup>();
		
		// Lets raycasts pass through the icon, so the drop target under the pointer receives
		// enter, exit and drop events.
		canvasGroup.blocksRaycasts = false;
		image.sprite = _original_image.sprite;
		image.SetNativeSize();
		// On surfaces the plane starts as this object and then follows whatever rect the pointer
		// enters.
		if (_drag_on_surfaces)
			_dragging_plane = transform as RectTransform;
		else
			_dragging_plane = canvas.transform as RectTransform;

		if ( _drag_visible_image == false)
			set_visible_original_image(false);

		set_dragged_position(eventData);
	}
	
	public void OnDrag(PointerEventData data)
	{
		if (_dragging_icon != null)
			set_dragged_position(data);
	}
	
	public void OnEndDrag(PointerEventData data)
	{			
		if (_dragging_icon != null)
		{
			Destroy(_dragging_icon);
			if ( _drag_visible_image == false)
				set_visible_original_image(true);
		}
	}
	
	/// <summary>
	/// Cleans up an icon left over from a drag interrupted by disabling this object.
	/// </summary>
	void OnDisable()
	{
		if (_dragging_icon != null)
		{
			if ( _drag_visible_image == false)
				set_visible_original_image(true);
			Destroy (_dragging_icon);
		}
	}

	public void set_visible_original_image(bool flag)
	{
		_original_image.enabled = flag;
	}
	
	void set_dragged_position(PointerEventData data)
	{
		// Switches the drag plane to the rect under the pointer, so the icon lies flat on that
		// surface and takes its rotation.
		if (_drag_on_surfaces && data.pointerEnter != null && data.pointerEnter.transform as RectTransform != null)
			_dragging_plane = data.pointerEnter.transform as RectTransform;
		
		RectTransform guy = _dragging_icon.GetComponent<RectTransform>();
		
		Vector3 globalMousePos;
		// Moves the icon only when the screen point lands on the plane, so otherwise it keeps its
		// last position.
		if (RectTransformUtility.ScreenPointToWorldPointInRectangle(_dragging_plane, data.position, data.pressEventCamera, out globalMousePos))
		{
			guy.position = globalMousePos;
			guy.rotation = _dragging_plane.rotation;
		}
	}
}
