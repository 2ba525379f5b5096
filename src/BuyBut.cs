/*
 * A purchase button for one product ID. Clicking plays the tap sound and calls IAP.buy. Enabling
 * it shows the stored price and, until a price has been read, polls once per real-time second
 * until the store reports initialized, then fills the label with the localized price. While
 * enabled it listens to IAP.purchaseComplete, and a matching non-consumable purchase turns off its
 * collider and animates the label and icon.
 */
using UnityEngine;
using System.Collections;

public class BuyBut : MonoBehaviour
{
	public string idPurchase = string.Empty;
	
	bool isGetPrice = false;
	public GameObject icon;
	string price = "-";
	public GameObject priceLabel;
	public bool isConsumable = false;
	
	void OnClick()
	{
		SoundManager.Instance.Play(SoundManager.Instance.tap);
		IAP.buy (idPurchase);
	}
	
	void OnEnable()
	{
		ShowPrice();
		if (!isGetPrice)StartCoroutine(GetPriceManager());
		IAP.purchaseComplete += PurchaseComplete;
	}
	
	void OnDisable()
	{
		IAP.purchaseComplete -= PurchaseComplete;
	}
	
	IEnumerator GetPriceManager()
	{
		while (true)
		{
			// isGetPrice stays true once set, so later OnEnable calls skip polling and reuse the
			// stored price string.
			if (IAP.isInitialized) isGetPrice = true;
			if (isGetPrice)
			{
				price = IAP.m_Controller.products.WithID(idPurchase).metadata.localizedPriceString;
				if (priceLabel!=null)ShowPrice();
				yield break;
			}
			yield return StartCoroutine(WaitForRealSeconds (1));
		}
	}
	
	void ShowPrice()
	{
		priceLabel.GetComponent<UILabel>().text = price;
	}
	
	void PurchaseComplete(string idPurchase)
	{
		// Both IDs have all spaces removed before comparing, so "Infinite Chances + No Ads"
		// matches "InfiniteChances+NoAds".
		if (idPurchase.Replace(" ", string.Empty) == this.idPurchase.Replace(" ", string.Empty) && !isConsumable)
		{
			gameObject.GetComponent<BoxCollider>().enabled = false;
			if (icon!=null)StartCoroutine(PurchaseCompleteAnim());
		}
	}
	
	IEnumerator PurchaseCompleteAnim()
	{
		yield return StartCoroutine(WaitForRealSeconds (0.5f));
		// The animation ignores time scale, so it still plays when Time.timeScale is 0.
		LeanTween.scale(priceLabel, new Vector3(0, 0, 0), 0.1f).setIgnoreTimeScale(true);
		yield return StartCoroutine(WaitForRealSeconds (0.1f));
		LeanTween.scale(icon, new Vector3(1.1f, 1.1f, 1.1f), 0.5f).setEase(LeanTweenType.easeOutBounce).setIgnoreTimeScale(true);
		yield return StartCoroutine(WaitForRealSeconds (0.5f));
		LeanTween.scale(icon, new Vector3(1, 1, 1), 0.5f).setIgnoreTimeScale(true);
	}
	
	/// <summary>
	/// Measures Time.realtimeSinceStartup instead of scaled time, so the wait ends even while the
	/// game is paused.
	/// </summary>
	IEnumerator WaitForRealSeconds(float delay)
	{
		float start = Time.realtimeSinceStartup;
		while (Time.realtimeSinceStartup < start + delay)
		{
			yield return null;
		}
	}
}
