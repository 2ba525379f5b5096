/*
 * A restore-purchases button. It sets its label text in Start and calls IAP.restorePurchases on
 * click. While enabled, it hides itself every 0.1 real-time seconds once InitSceneLoader reports
 * ads disabled or isGoogle is set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RestorePurchasesBut : MonoBehaviour
{
	Coroutine manager;
	public GameObject textLabel;
	
	void Start()
	{
		Localization ();
	}
	
	void OnEnable()
	{
		if (gameObject.activeInHierarchy) manager = StartCoroutine(Manager());
	}
	
	void OnDisable()
	{
		if (manager!= null) StopCoroutine(manager);
	}
	
	void OnClick()
	{
		SoundManager.Instance.Play(SoundManager.Instance.tap);
		IAP.restorePurchases ();
	}
	
	IEnumerator Manager()
	{
		while (true)
		{
			// Hiding the object calls OnDisable, which stops this loop. The activeInHierarchy
			// check below also ends the loop.
			if (InitSceneLoader.Instance.IsDisableAd() || InitSceneLoader.Instance.isGoogle) gameObject.SetActive(false);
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

	void Localization()
	{
		if (textLabel == null) return;
		// If textLabel is unassigned, the label is left as it was.
		textLabel.GetComponent<UILabel>().text = "Restore purchases";
	}
}
