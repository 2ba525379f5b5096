/*
 * Shows and hides the menu object set in the inspector. Instance finds the scene's MenuManager on
 * first use, and NescManager calls ActiveMenu to bring the main menu back.
 */
using UnityEngine;

/// <summary>
/// The main menu.
/// </summary>
public class MenuManager : MonoBehaviour {
	
	private static MenuManager instance;
	public static MenuManager Instance { 
		get {
			if(instance == null)
				instance = (MenuManager) FindObjectOfType(typeof(MenuManager));
			return instance;
		}
	}
	
	public GameObject menu;
	
	//####################################################################
	public void ActiveMenu(){
		menu.SetActive(true);
	}
	
	//####################################################################
	public void DeactiveMenu(){
		menu.SetActive(false);
	}
}
