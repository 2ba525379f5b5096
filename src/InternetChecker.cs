/*
 * Polls a configured URL forever from Awake, keeping the static internetState flag current and
 * raising intReach with each result. Each round waits up to maxLoadTime for the request and counts
 * the connection as up only if a non-empty body came back. It then pauses for updateStatusCooldown
 * seconds of unscaled time before the next request.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class InternetChecker : MonoBehaviour
{
	public delegate void InternetReachability(bool internet);
	public static event InternetReachability intReach;
	
	public static bool internetState;
	private bool isConnection;
	
	public string Server = "http://google.com";
	[Range(0, 10)]
	public float updateStatusCooldown = 5f;
	[System.NonSerialized]
	public float maxLoadTime = 10f;
	
	public static InternetChecker instance = null;
	
	void Awake()
	{
		instance = this;
		StartCoroutine("CheckConnectionToMasterServer");
	}

	IEnumerator CheckConnectionToMasterServer()
	{
		while (true)
		{
			float timer = 0f;
			bool failed = false;

			WWW www = new WWW(Server);

			while (!www.isDone)
			{
				// The timer adds scaled Time.deltaTime, so while timeScale is 0 it never grows and
				// the round waits until the request finishes.
				if (timer > maxLoadTime)
				{
					failed = true;
					break;
				}
				
				timer += Time.deltaTime;
				yield return null;
			}

			if (failed)
			{
				internetState = false;
			}
			else if (string.IsNullOrEmpty(www.text))
			{
				internetState = false;	
			}
			else
			{
				internetState = true;
			}
			www.Dispose();
			
			if (internetState)
			{
				InternetAvailable();
			}
			else
			{
				InternetIsNotAvailable();
			}
			
			float timeCooldown = 0;
			while (timeCooldown < updateStatusCooldown)
			{
				// Unscaled time lets the cooldown run while paused. With the default of 5, about
				// five seconds pass between one result and the next request.
				timeCooldown += Time.unscaledDeltaTime;
				yield return null;
			}
		}
	}
	
	void InternetIsNotAvailable()
	{
		if (intReach!=null)intReach (false);
	}
	
	void InternetAvailable()
	{
		if (intReach!=null)intReach (true);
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
