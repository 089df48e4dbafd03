/*
 * Makes the scrollbar graphics flash fully opaque and then fade out over one second whenever the
 * panel is enabled at runtime, dragged or wheel-scrolled, and turns each wheel event into a
 * fixed-speed fling along one axis.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class WScrollRect : ScrollRect {

	public bool ghostingScrollbar = true;

	public WScrollRect() {

	}

	protected override void OnEnable () 
	{
		base.OnEnable();
		if(Application.isPlaying == false)
		{
			return;
		}
		DoGhostScrolling();
	}

	public override void OnDrag(UnityEngine.EventSystems.PointerEventData eventData)
	{
		base.OnDrag(eventData);
		DoGhostScrolling();
	}

	public override void OnScroll(PointerEventData data)
	{
		base.OnScroll(data);
		// Only the sign of the wheel delta counts, so every wheel step gives a speed of 200, and
		// the vertical axis wins when both axes are enabled.
		if (this.vertical)
			this.velocity = new Vector2(0f, -Mathf.Sign(data.scrollDelta.y) * 200f);
		else if (this.horizontal)
			this.velocity = new Vector2(-Mathf.Sign(data.scrollDelta.y) * 200f, 0f);
		DoGhostScrolling();
	}

	public void DoGhostScrolling()
	{
		if(ghostingScrollbar == false || this.gameObject.activeInHierarchy == false)
		{
			return;
		}
		if(this.horizontalScrollbar != null && this.horizontalScrollbar.targetGraphic)
		{
			// The zero-duration snap to opaque restarts the one-second fade on every call, so
			// repeated scrolling keeps the bar visible.
			this.horizontalScrollbar.targetGraphic.CrossFadeAlpha(1f, 0f, true);
			this.horizontalScrollbar.targetGraphic.CrossFadeAlpha(0f, 1f, true);
		}
		if(this.verticalScrollbar != null && this.verticalScrollbar.targetGraphic)
		{
			this.verticalScrollbar.targetGraphic.CrossFadeAlpha(1f, 0f, true);
			this.verticalScrollbar.targetGraphic.CrossFadeAlpha(0f, 1f, true);
		}
	}


}
