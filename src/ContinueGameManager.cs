/*
 * Handles a continue after a purchase. IAP reports each completed purchase id, and only an id
 * equal to idPurchase continues the game. A continue raises runContinueGame, hides the game-over
 * menus, reopens the game menu, turns on player immunity and calls TimeScaleManager.Edit(1, 3).
 * The component listens to IAP only while it is enabled.
 */
using UnityEngine;

public class ContinueGameManager : MonoBehaviour {
	
	private static ContinueGameManager instance = null;
	public static ContinueGameManager Instance { 
		get {
			if(instance == null)
				instance = (ContinueGameManager) FindObjectOfType(typeof(ContinueGameManager));
			return instance;
		}
	}
	
	
	//######################  EVENTS ###################################
	public delegate void RunContinueGame();
	public static event RunContinueGame runContinueGame;
	
	
	public string idPurchase = string.Empty;
	
	//####################################################################
	void OnEnable(){
		IAP.purchaseComplete += CompleteState;
	}
	
	//####################################################################
	void OnDisable(){
		IAP.purchaseComplete -= CompleteState;
	}
	
	//####################################################################
	void CompleteState(string idPurchase){
		// Exact string comparison, so an empty idPurchase matches only an empty purchase id.
		if(this.idPurchase == idPurchase){
			CompleteRun();
		}
	}
	
	//####################################################################
	void CompleteRun(){
		
		// Subscribers run before the menus switch, so they see the game-over state that is still
		// active.
		if(runContinueGame != null){
			runContinueGame();
		}
		
		GameOverManager.Instance.DeactiveMenu();
		
		GameManager.Instance.ActiveMenu();
		
		PlayerCollisionManager.Instance.ActiveImun();
		
		TimeScaleManager.Instance.Edit(1, 3);
	}
}
