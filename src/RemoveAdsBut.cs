/*
 * A remove-ads button. Clicking plays the tap sound and triggers IAP.crossPurchase. While enabled,
 * it checks every 0.1 real-time seconds whether AMEvents reports banner ads disabled and hides
 * itself when they are.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RemoveAdsBut : MonoBehaviour
{
	Coroutine manager;
	
	void OnEnable()
	{
		// Stopping any earlier run first leaves a single checking loop for each enable.
		if (manager!= null) StopCoroutine(manager);
		manager = StartCoroutine(Manager());
	}

	void OnDisable()
	{
		if (manager!= null) StopCoroutine(manager);
	}
	
	void OnClick()
	{
		SoundManager.Instance.Play(SoundManager.Instance.tap);
		IAP.crossPurchase ();
	}
	
	IEnumerator Manager()
	{
		while (true)
		{
			if (AMEvents.Ad.Banner.IsAdDisabled()) gameObject.SetActive(false);
			if (!gameObject.activeInHierarchy) yield break;
			yield return StartCoroutine(WaitForRealSeconds (0.1f));
		}
	}
	
	IEnumerator WaitForRealSeconds(float delay)
	{
		float start = Time.realtimeSinceStartup;
		while (Time.realtimeSinceStartup < start + delay)
		{
			yield return null;
		}
	}
}
