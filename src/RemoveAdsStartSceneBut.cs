/*
 * Start-scene remove-ads button that hides itself at Start if ads are already off. A click starts
 * the no-ads purchase and notifies StartSceneManager.
 */
using UnityEngine;

public class RemoveAdsStartSceneBut : MonoBehaviour
{
	void Start()
	{
		if (AMEvents.Ad.Banner.IsAdDisabled()) gameObject.SetActive(false);
	}
	
	void OnClick()
	{
		IAP.crossPurchase ();
		if (StartSceneManager.instance!=null) StartSceneManager.instance.RemoveAdsClick();
	}
}
