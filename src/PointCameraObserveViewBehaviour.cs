/*
 * Lets the cancel input step back out of an observer point camera one level at a time, and hides
 * both cursors whenever this behaviour is disabled.
 */
using UnityEngine;

public class PointCameraObserveViewBehaviour : MonoBehaviour
{
	void OnDisable()
	{
		Global.cursorManager.SetVisible(false);
		if (GameManager.instance && GameManager.instance.mouse)
		{
			GameManager.instance.mouse.SetVisible(false);
		}
	}

	void OnInputEvent(InputEventMessage msg)
	{
		switch (msg.type)
		{
		case InputEventType.Cancel:
			
			//　Escキーなどを押されたらポイントカメラ終了
			if(GameManager.instance.pointCamera.isStarted && GameManager.instance.pointCamera.viewType == PointCameraBehaviour.ViewType.Observer)
			{
				if(GameManager.instance.pointCamera.GetObserverDepth() > 1)
				{
					GameManager.instance.pointCamera.ZoomOut();
				}
				else
				{
					GameManager.instance.pointCamera.EndPointCamera(true);
				}
			
				// Set only when the observer camera consumed the cancel, so other cancels leave
				// the message unchanged.
				msg.proceed = true;
			}
			break;
		}
	}
}
