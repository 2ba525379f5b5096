using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

/// <summary>
/// The start scene: goes on to the Game scene after timeToLoad real seconds, or, after a remove-ads
/// click, once the purchase it started has ended.
/// </summary>
public class StartSceneManager : MonoBehaviour
{
	public static StartSceneManager instance;
	
	public float timeToLoad = 3;
	
	bool isHold = false;
	
	void Awake()
	{
		instance = this;
	}
	
	void Start()
	{
		StartCoroutine(Manager());
	}
	
	public void RemoveAdsClick()
	{
		isHold = IAP.m_PurchaseInProgress;
	}
	
	IEnumerator Manager()
	{
		yield return StartCoroutine(WaitForRealSeconds (timeToLoad));
		while (isHold && IAP.m_PurchaseInProgress)
		{
			yield return null;
		}
		SceneManager.LoadScene("Game");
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
