/*
 * Like the progress-save handler, but idPurchase holds several IDs. A completed purchase matching
 * any of them activates SaveSeasonManager's mode and, outside a restore, reloads the level.
 */
using UnityEngine;

public class SeasonSavePurchaseComplete : MonoBehaviour
{
	public string[] idPurchase;
	
	void OnEnable()
	{
		IAP.purchaseComplete += CompleteState;
	}
	
	void OnDisable()
	{
		IAP.purchaseComplete -= CompleteState;
	}
	
	void CompleteState(string idPurchase)
	{
		foreach (string s in this.idPurchase) 
		{
			// A duplicate entry in the array runs CompleteRun once per match.
			if (s == idPurchase) CompleteRun ();
		}
	}
	
	void CompleteRun()
	{
		SaveSeasonManager.Instance.ActiveMode();
		if (!IAP.isRestorePurchases) LoadLevelManager.Instance.ReloadLevel();
	}
}
