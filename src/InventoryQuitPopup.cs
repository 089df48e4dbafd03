/*
 * Yes/no quit popup. OnOk and OnCancel record the choice. On Submit, settingCallback receives that
 * choice, and the popup stays active after "ok" but closes after "cancel". The Cancel input always
 * records "no" and closes it. OnEnable re-enables and re-initialises the button group each time
 * the popup opens.
 */
using UnityEngine;

public class InventoryQuitPopup : MonoBehaviour
{
  public SelectableGroup buttonGroup;
  public SettingEvent settingCallback;
  private bool mSelectState;

  private void OnInputEvent(InputEventMessage msg)
  {
    // Every input is consumed, so nothing behind the popup reacts while it is open.
    msg.proceed = true;
    switch (msg.type)
    {
      case InputEventType.Submit:
        if (this.settingCallback != null)
          this.settingCallback.Invoke(this.mSelectState);
        this.gameObject.SetActive(this.mSelectState);
        break;
      case InputEventType.Cancel:
        this.OnCancel();
        this.gameObject.SetActive(this.mSelectState);
        break;
    }
  }

  private void OnEnable()
  {
    this.buttonGroup.SetInteractive(true);
    this.buttonGroup.Init();
  }

  public void OnOk()
  {
    this.mSelectState = true;
  }

  public void OnCancel()
  {
    this.mSelectState = false;
  }
}
