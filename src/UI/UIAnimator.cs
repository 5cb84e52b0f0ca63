using System;
using UnityEngine;

namespace UI
{
	/// <summary>
	/// Plays the Animator's states by name and calls back once a state has played through.
	/// </summary>
	[RequireComponent(typeof(Animator))]
	public class UIAnimator : MonoBehaviour
	{
		private Animator m_animator;
		private string m_currentAnim;
		private Action m_onDone;
		private bool m_loop;

		public void PlayAnimation(string animName)
		{
			PlayAnimation(animName, null);
		}

		public void PlayAnimation(string animName, Action onDone)
		{
			PlayAnimation(animName, onDone, float.NegativeInfinity, false);
		}

		/// <summary>
		/// The state starts at normalizedTime; negative infinity carries on a state that is already
		/// playing. A looping state never calls onDone.
		/// </summary>
		public void PlayAnimation(string animName, Action onDone, float normalizedTime, bool loop)
		{
			GetAnimator().Play(animName, 0, normalizedTime);
			m_currentAnim = animName;
			m_onDone = onDone;
			m_loop = loop;
		}

		public string GetCurrentAnim()
		{
			return m_currentAnim;
		}

		public Animator GetAnimator()
		{
			if (m_animator == null)
			{
				m_animator = GetComponent<Animator>();
			}
			return m_animator;
		}

		private void Update()
		{
			if (m_onDone != null && !m_loop && GetAnimator().GetCurrentAnimatorStateInfo(0).normalizedTime >= 1f)
			{
				Action onDone = m_onDone;
				m_onDone = null;
				onDone();
			}
		}
	}
}
