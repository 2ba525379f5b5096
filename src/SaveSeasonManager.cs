using UnityEngine;

/// <summary>
/// The bought season saves. A saved season lets the next run start after it.
/// </summary>
public class SaveSeasonManager : MonoBehaviour {
	
	private static SaveSeasonManager instance;
	public static SaveSeasonManager Instance { 
		get {
			if(instance == null)
				instance = (SaveSeasonManager) FindObjectOfType(typeof(SaveSeasonManager));
			return instance;
		}
	}
	
	private bool _isSaveSpring;
	private bool _isSaveSummer;
	private bool _isSaveAutumn;
	
	//####################################################################
	public bool IsSaveSpring{
		get{
			return _isSaveSpring;
		}
	}
	
	public bool IsSaveSummer{
		get{
			return _isSaveSummer;
		}
	}
	
	public bool IsSaveAutumn{
		get{
			return _isSaveAutumn;
		}
	}
	
	//####################################################################
	void Awake(){
		// Read in Awake, so they are ready for SeasonManager's Start.
		Init();
	}
	
	//####################################################################
	void Init(){
		_isSaveSpring = PlayerPrefs.GetInt("saveSpring") == 1;
		_isSaveSummer = PlayerPrefs.GetInt("saveSummer") == 1;
		_isSaveAutumn = PlayerPrefs.GetInt("saveAutumn") == 1;
	}
	
	//####################################################################
	public void ActiveMode(){
		// Saves the season before the active one, the one GameOverManager offers.
		string season = SeasonManager.Instance.ActiveSeason;
		if(season == "summer"){
			PlayerPrefs.SetInt("saveSpring", 1);
		}else if(season == "autumn"){
			PlayerPrefs.SetInt("saveSummer", 1);
		}else if(season == "winter"){
			PlayerPrefs.SetInt("saveAutumn", 1);
		}
		Init();
	}
}
