/*
 * Registers a GameObject with the scene's StandaloneGameInputModule under a sorting order and
 * forwards each input event it receives down its active hierarchy. Delivery is depth-first from
 * the last child to the first, each node after its children, and stops once a receiver sets
 * proceed.
 */
using UnityEngine;

public class StandaloneGameInputCaster : MonoBehaviour {
  private static readonly string eventMethodName = "OnInputEvent";

  private StandaloneGameInputModule module;
  public int sortingOrder = -1;
  
  void Start() {
    module = GameObject.FindObjectOfType<StandaloneGameInputModule>();
    if (!module) {
      Utils.WDLogger.LogError("Cannot find StandaloneGameInputModule");
      return;
    }

    int sortOrder = sortingOrder;
    // A negative sortingOrder takes the value from this object's Canvas, or 0 without one; the
    // resolved value is stored back.
    if (sortingOrder < 0) {
      Canvas canvas = GetComponent<Canvas>();
      sortOrder = (canvas) ? canvas.sortingOrder : 0;
    }
    sortingOrder = sortOrder;

    module.AddCaster(this, sortOrder);
  }

  // A caster kept across scene loads (PopupManager's) registers with the module of the scene loaded.
  void Update() {
    if (!module && StandaloneGameInputModule.current) Start();
  }

  void OnDestroy() {
    if (module) {
      module.RemoveCaster(this);
    }
  }

  void OnSendEvent(InputEventMessage message) {
    SendEventRecursively(gameObject.transform, message);
  }

  private void SendEventRecursively(Transform parent, InputEventMessage message) {
    if (message.proceed) return;
    int count = parent.childCount;
    if (count > 0) {
      for (int i = count - 1; i >= 0; i--) {
        var child = parent.GetChild(i);
        if (child.gameObject.activeSelf) {
          SendEventRecursively(child, message);
          if (message.proceed) {
            return;
          }
        }
      }
    }

    parent.gameObject.SendMessage(eventMethodName, message, SendMessageOptions.DontRequireReceiver);
  }
}
