/*
 * Mirrors the sibling Toggle's isOn into the Animator's "isOn" bool, both on value change and on
 * enable.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleEventHandler : MonoBehaviour
{
    /// <summary>
    /// Re-syncing on enable keeps the animator in step with a toggle whose value changed while the
    /// object was inactive.
    /// </summary>
    public void OnEnable()
    {
        OnValueChanged();
    }

    public void OnValueChanged()
    {
        var toggle = this.GetComponent<Toggle>();

        if (toggle == null) return;

        var animator = this.gameObject.GetComponent<Animator>();

        if (animator != null)
        {
            animator.SetBool("isOn", toggle.isOn);
        }
    }
}
