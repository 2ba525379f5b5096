using UnityEngine;

/// <summary>
/// The bought progress save: once active, a run can reach 100% and ScoreManager starts from the saved
/// progress.
/// </summary>
public class SaveProgressManager : MonoBehaviour {
	
	private static SaveProgressManager instance;
	public static SaveProgressManager Instance { 
		get {
			if(instance == null)
				instance = (SaveProgressManager) FindObjectOfType(typeof(SaveProgressManager));
			return instance;
		}
	}
	
	private bool _isSave;
	private float _progressSave;
	
	//####################################################################
	public bool IsSave{
		get{
			return _isSave;
		}
	}
	
	//####################################################################
	public float ProgressSave{
		get{
			return _progressSave;
		}
	}
	
	//####################################################################
	void Awake(){
		// Read in Awake, so they are ready for ScoreManager's Start.
		_isSave = PlayerPrefs.GetInt("isSaveProgress") == 1;
		_progressSave = PlayerPrefs.GetFloat("progressSave");
	}
	
	//####################################################################
	public void ActiveMode(){
		_isSave = true;
		_progressSave = ScoreManager.Instance.BestProgress;
		PlayerPrefs.SetInt("isSaveProgress", 1);
		PlayerPrefs.SetFloat("progressSave", _progressSave);
	}
}
