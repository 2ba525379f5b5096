/*
 * While enabled, calls GameStateManager.Instance.ActiveOneGame whenever IAP.purchaseComplete
 * reports an ID exactly equal to idPurchase.
 */
using UnityEngine;

public class OneGamePurchaseComplete : MonoBehaviour
{
	public string idPurchase = string.Empty;
	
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
		if (this.idPurchase == idPurchase) CompleteRun ();
	}
	
	void CompleteRun()
	{
		GameStateManager.Instance.ActiveOneGame();
	}
}
