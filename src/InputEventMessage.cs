/*
 * Input event sent through casters; setting proceed stops further delivery.
 */
using UnityEngine;

public class InputEventMessage {

  public InputEventType type;
  public KeyCode keyCode;

  public bool proceed;
}
