/*
 * Shows the run's distance in whole metres on every label and records a new best in PlayerPrefs
 * when it is beaten. After one second it plays an animation, and it destroys its object eight
 * seconds after that animation completes.
 */
using System.Collections;
using System.Collections.Generic;
using UI;
using UnityEngine;
using UnityEngine.UI;

public class EndDistance : MonoBehaviour
{

	private const string DISTANCE_DATA = "distance_";
	private const string ANIM_DISTANCEANIM = "DistanceAnim";

	[SerializeField] private GameObject m_newBest = null;
	[SerializeField] private UIAnimator m_anim = null;
	[SerializeField] private Text[] m_distanceText = null;

	public void Config(float distance)
	{
		bool isNewBest = false;
		float bestDistance = PlayerPrefs.GetFloat(DISTANCE_DATA, 0.0f);
		// Strictly greater: with a best of 120, a distance of 120 is not a new best.
		if (distance > bestDistance)
		{
			isNewBest = true;
			PlayerPrefs.SetFloat(DISTANCE_DATA, distance);
		}

		if (isNewBest)
		{
			NewBest();
			foreach (Text obj in m_distanceText)
			{
				// "F0" rounds to whole metres, so 87.6 shows as "88 m".
				obj.text = distance.ToString("F0") + " m";
			}
		}
		else
		{
			m_newBest.SetActive(false);
			foreach (Text obj in m_distanceText)
			{
				obj.text = distance.ToString("F0") + " m";
			}
		}
		StartCoroutine(ShowAnimAfterDelay());
	}

	IEnumerator ShowAnimAfterDelay()
	{
		yield return new WaitForSeconds(1.0f);
		m_anim.PlayAnimation(ANIM_DISTANCEANIM, () =>
		{
			// The eight-second countdown starts only when the animation's completion callback
			// runs.
			StartCoroutine(KillMe());
		});
	}

	public IEnumerator KillMe()
	{
		yield return new WaitForSeconds(8.0f);
		Destroy(gameObject);
	}

	public void NewBest()
	{
		m_newBest.SetActive(true);
	}
}
