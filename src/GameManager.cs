/*
 * Holds whether a run has started and shows the in-game menu. PlayGame sets the flag, raises the
 * static play event and then activates the menu. Start resets Time.timeScale to 1, and other
 * scripts reach this object through the lazily found Instance.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {
	
	private bool _isGame;
	
	//####################################################################
	private static GameManager instance = null;
	public static GameManager Instance { 
		get {
			// FindObjectOfType runs only while the cache is null. Unity returns null when the
			// scene has no such component, so the next access searches again.
			if(instance == null)
				instance = (GameManager) FindObjectOfType(typeof(GameManager));
			return instance;
		}
	}
	
	//######################  EVENTS ###################################
	public delegate void Play();
	public static event Play play;
	
	//####################################################################
	public bool IsGame{
		get{
			return _isGame;
		}
	}
	
	public GameObject menu;
	
	//####################################################################
	void Start () {
		Init();
	}
	
	//####################################################################
	void Init(){
		Time.timeScale = 1;
	}
	
	//####################################################################
	public void PlayGame(){
		// The flag is set before play is raised, so subscribers already read IsGame as true.
		_isGame = true;
		
		if(play != null){
			play();
		}
		
		ActiveMenu();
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
