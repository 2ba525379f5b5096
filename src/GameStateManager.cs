/*
 * Keeps two flags read from PlayerPrefs at Start: whether a game has been started before and
 * whether infinite mode is on. A stored value counts only when it equals 1, and a missing key
 * reads as 0. Each GameManager.play stores firstRunGame as 1. ActiveInfinitiGame turns infinite
 * mode on, and ActiveOneGame clears firstRunGame; both persist the change and raise gameActive.
 */
using UnityEngine;

public class GameStateManager : MonoBehaviour {
	
	private bool _firstRunGame;
	private bool _infinitiGame;
	
	//####################################################################
	private static GameStateManager instance = null;
	public static GameStateManager Instance { 
		get {
			if(instance == null)
				instance = (GameStateManager) FindObjectOfType(typeof(GameStateManager));
			return instance;
		}
	}
	
	//######################  EVENTS ###################################
	public delegate void GameActive();
	public static event GameActive gameActive;
	
	//####################################################################
	public bool FirstRunGame{
		get{
			return _firstRunGame;
		}
	}
	
	//####################################################################
	public bool InfinitiGame{
		get{
			return _infinitiGame;
		}
	}
	
	//####################################################################
	void Start () {
		Init();
	}
	
	//####################################################################
	void Init(){
		
		// Only sets the flags to true, so a stored 0 leaves the default false in place.
		if(PlayerPrefs.GetInt("firstRunGame") == 1){
			_firstRunGame = true;
		}
		
		if(PlayerPrefs.GetInt("infinitiGame") == 1){
			_infinitiGame = true;
		}
	}
	
	//####################################################################
	void OnEnable(){
		GameManager.play += RunGame;
	}
	
	//####################################################################
	void OnDisable(){
		GameManager.play -= RunGame;
	}
	
	//####################################################################
	void RunGame(){
		
		//#############################
		PlayerPrefs.SetInt("firstRunGame", 1);
		
		// After the first play, PlayBut opens NescManager's menu instead of starting directly,
		// unless infinite mode is on.
		_firstRunGame = true;
	}
	
	//####################################################################
	public void ActiveInfinitiGame(){
		print (22);
		// Nothing in this class writes infinitiGame back to 0.
		PlayerPrefs.SetInt("infinitiGame", 1);
		_infinitiGame = true;
		
		if(gameActive != null){
			gameActive();
		}
	}
	
	//####################################################################
	public void ActiveOneGame(){
		print (11);
		PlayerPrefs.SetInt("firstRunGame", 0);
		// Clearing the flag makes the next PlayBut click start play directly, until play stores 1
		// again.
		_firstRunGame = false;
		
		if(gameActive != null){
			gameActive();
		}
	}
	
}
