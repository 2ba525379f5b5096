/*
 * While enabled, this component handles AMEvents cross clicks by raising the static pause event.
 * When neither the internet flag nor the store is up, it also shows the no-internet message. From
 * Start it polls once per real-time second until AMEvents reports initialized, then calls
 * EnableCross(false) and stops.
 */
using UnityEngine;
using System.Collections;

public class CrossManager : MonoBehaviour
{
	public delegate void Pause();
	public static event Pause pause;

	void Start ()
	{
		StartCoroutine(Manager());
	}

	void OnEnable()
	{
		AMEvents.Ad.CrossClicked += CrossClicked;
	}

	void OnDisable()
	{
		AMEvents.Ad.CrossClicked -= CrossClicked;
	}

	void CrossClicked ()
	{
		if (pause!=null)
		{
			pause();
		}
		if (!InternetChecker.internetState && !IAP.isInitialized) NoInternetMessageManager.instance.ShowMessage();
	}

	IEnumerator Manager()
	{
		while (true)
		{
			if (AMEvents.AMEvents.isInit) 
			{
				AMEvents.Ad.EnableCross(false);
				yield break;
			}
			yield return StartCoroutine(WaitForRealSeconds (1));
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
