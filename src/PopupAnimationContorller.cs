/*
 * Plays a popup background animation. On first enable it plays the intro state from the start, and
 * after that it resumes the loop state where it stopped. A coroutine reads the loop's normalized
 * time once a second, so the resume point can lag by up to one second.
 */
using UnityEngine;
using System.Collections;

public class PopupAnimationContorller : MonoBehaviour
{
	[SerializeField]
	private float m_playTime = 0.0f;
	public Animator animator;

	private const string ANIM_STATE_NAME_0 = "Base Layer.PopupBGAnim";
	private const string ANIM_STATE_NAME_1 = "Base Layer.BGPopupIMGLoop";
	void OnEnable()
	{
		if( m_playTime > 0.0f )
		{
			animator.Play(ANIM_STATE_NAME_1, 0, m_playTime);
		}
		else
		{
			animator.Play(ANIM_STATE_NAME_0, 0, 0.0f );
		}

		StartCoroutine("CheckPlayTime");
	}

	void OnDisable()
	{
		StopCoroutine("CheckPlayTime");
	}

	private IEnumerator CheckPlayTime()
	{
		while( true )
		{	
			AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(0);
			if ( stateInfo.IsName(ANIM_STATE_NAME_1) )
			{
				m_playTime = stateInfo.normalizedTime;
			}
			yield return new WaitForSeconds(1.0f);
		}
	}
}
