/*
 * Pulses its GameObject between maxScale and minScale forever, starting in OnEnable. The tweens
 * ignore time scale and the waits use real time, so the pulse keeps going while the game is
 * paused.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RemoveAdsAnim : MonoBehaviour
{
	public Vector3 minScale;
	public Vector3 maxScale;

	public float timeToMin = 0.5f;
	public float timeToMax = 0.5f;

	void OnEnable()
	{
		StartCoroutine(Manager());
	}
	
	IEnumerator Manager()
	{
		while (true)
		{
			// Each wait matches its tween's duration, so the next tween starts as the previous one
			// ends.
			LeanTween.scale(gameObject, maxScale, timeToMax).setIgnoreTimeScale(true);
			yield return StartCoroutine(WaitForRealSeconds (timeToMax));
			LeanTween.scale(gameObject, minScale, timeToMin).setIgnoreTimeScale(true);
			yield return StartCoroutine(WaitForRealSeconds (timeToMin));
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
