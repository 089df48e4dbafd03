/*
 * Pointer events a tween can be triggered by.
 */
using UnityEngine;

namespace uTools {
public enum Trigger {
    OnPointerEnter,
    OnPointerDown,
    OnPointerClick,
    OnPointerUp,
    OnPointerExit
}

}
