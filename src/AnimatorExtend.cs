/*
 * Sits beside a character's Animator. It keeps the Animator's own controller from Awake, so that
 * after another controller has been put on (a companion's common reactions, a cinema's clips)
 * change_original_controller can put the original back; while m_bIgnoreChangeAniController is set
 * (a companion using its reaction controller) it leaves the controller alone. _lst_equiped_items
 * are the items in the character's hands (EunMi's knife), shown when the chase starts.
 * OnSetRootTarget (the costume builder) finds the "root_target" node.
 */
using System.Collections.Generic;
using UnityEngine;

public class AnimatorExtend : MonoBehaviour
{
	public List<Transform> _lst_equiped_items = new List<Transform>();

	[HideInInspector]
	public bool m_bIgnoreChangeAniController;

	[HideInInspector]
	public Transform _root_target;

	private Animator m_Animator;
	private RuntimeAnimatorController m_OriginalController;

	void Awake()
	{
		m_Animator = GetComponentInChildren<Animator>(true);
		if (m_Animator != null)
		{
			m_OriginalController = m_Animator.runtimeAnimatorController;
		}
	}

	public void change_original_controller()
	{
		if (m_bIgnoreChangeAniController || m_Animator == null || m_OriginalController == null)
		{
			return;
		}
		if (m_Animator.runtimeAnimatorController != m_OriginalController)
		{
			m_Animator.runtimeAnimatorController = m_OriginalController;
		}
	}

	public void OnSetRootTarget()
	{
		GameObject rootTarget = GameHelper.HardFindGameObject(gameObject, "root_target", true);
		_root_target = (rootTarget != null) ? rootTarget.transform : null;
	}
}
