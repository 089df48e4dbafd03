/*
 * Drop target for a timed quick-time event. On enable, the container and receiving images shrink
 * to a tenth of their size over _judge_time seconds, and the event completes when that tween ends.
 * A drop of any dragged object carrying an Image with a sprite stops the shrink and completes the
 * event at once. While such an object hovers over the target, the container is tinted with
 * _highlight_color.
 */
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine;
using System.Collections;

public class DropUIBehaviour : MonoBehaviour, IPointerExitHandler, IPointerEnterHandler, IDropHandler
{
	public Image _container_image;
	public Image _receiving_image;
	public Text _info_text;
	private Color	_normal_color;
	public float _judge_time = 5;
	public Color _highlight_color = Color.yellow;
	
	#region IDropHandler implementation
	
	/// <summary>
	/// The reset runs only when a container image is assigned, and it requires the receiving image
	/// and the info text to be assigned too.
	/// </summary>
	public void OnEnable()
	{
		if (_container_image != null)
		{
			_container_image.gameObject.transform.localScale = Vector3.one;
			_receiving_image.gameObject.transform.localScale = Vector3.one;	
			
			// Remembered so that exit and drop can remove the highlight tint.
			_normal_color = _container_image.color;
			
			StartCoroutine("scale_to_fail");
		}
	}
	
	IEnumerator scale_to_fail()
	{
		// Waits one frame before clearing the text and starting the tweens.
		yield return null;
		
		_info_text.text = string.Empty;
		
		Hashtable hash = new Hashtable ();
		hash.Add ("time", _judge_time);		
		hash.Add ("scale", Vector3.one * 0.1f);
		// Names the method the tween calls when it finishes, which completes the event after the
		// full judge time.
		hash.Add ("oncomplete", "on_complete");
		GOTween.ScaleTo (_container_image.gameObject, hash);
		GOTween.ScaleTo (_receiving_image.gameObject, hash);
	}
	
	void on_complete()
	{
		QuickTimeEventManager.Instance.complete_drag_event();
	}

	public void OnDrop (PointerEventData data)
	{
		// The tint is cleared on every drop, even when the drop is not accepted.
		if (_container_image != null)
			_container_image.color = _normal_color;
		
		if (_receiving_image == null)
			return;

		Sprite dropSprite = GetDropSprite (data);
		
		if (dropSprite != null)
		{
			// Stops the shrink and its callback before completing, as the same completion is also
			// reached by timeout.
			StopAllCoroutines();
			GOTween.Stop();
			QuickTimeEventManager.Instance.complete_drag_event();
		}
	}

	#endregion
	#region IPointerEnterHandler implementation

	public void OnPointerEnter (PointerEventData data)
	{
		if (_container_image == null)
			return;

		Sprite dropSprite = GetDropSprite (data);
		if (dropSprite != null)
			_container_image.color = _highlight_color;
	}

	#endregion
	#region IPointerExitHandler implementation

	public void OnPointerExit (PointerEventData data)
	{
		if (_container_image == null)
			return;

		_container_image.color = _normal_color;
	}

	#endregion
	Sprite GetDropSprite (PointerEventData data)
	{
		// pointerDrag is the object being dragged, so the sprite comes from its Image and not from
		// the drag icon.
		var originalObj = data.pointerDrag;
		if (originalObj == null)
			return null;
		
		var dragMe = originalObj.GetComponent<Image>();
		if (dragMe == null)
			return null;
		
		return dragMe.sprite;
	}
}
