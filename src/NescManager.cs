using UnityEngine;

/// <summary>
/// The menu that a later run opens instead of play, offering a second chance or infinite chances.
/// </summary>
public class NescManager : MonoBehaviour {
	
	private static NescManager instance;
	public static NescManager Instance { 
		get {
			if(instance == null)
				instance = (NescManager) FindObjectOfType(typeof(NescManager));
			return instance;
		}
	}
	
	public GameObject menu;
	
	//####################################################################
	void OnEnable(){
		GameStateManager.gameActive += GameActive;
	}
	
	//####################################################################
	void OnDisable(){
		GameStateManager.gameActive -= GameActive;
	}
	
	//####################################################################
	void GameActive(){
		// The bought game can be played: back to the main menu, where Play now starts a run.
		if(menu.activeSelf){
			DeactiveMenu();
			MenuManager.Instance.ActiveMenu();
		}
	}
	
	//####################################################################
	public void ActiveMenu(){
		menu.SetActive(true);
	}
	
	//####################################################################
	public void DeactiveMenu(){
		menu.SetActive(false);
	}
}
