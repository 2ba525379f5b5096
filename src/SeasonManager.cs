/*
 * Tracks four season progress values for one run. Start takes the saved seasons from
 * SaveSeasonManager, which reads them in its Awake, and copies the spring, summer and autumn
 * values to ScoreManager. Each GameManager.play event starts a coroutine that adds scaled frame
 * time to the active season and steps to the next one. Reaching winter, whether by play or by a
 * save, hands control to WinterManager.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Runs the seasons in turn from spring to winter. On play, the active season's progress grows by
/// deltaTime / seasonTime, and at 1 the next season starts; winter stays and brings its trees.
/// </summary>
public class SeasonManager : MonoBehaviour {
	
	private static SeasonManager instance;
	public static SeasonManager Instance { 
		get {
			if(instance == null)
				instance = (SeasonManager) FindObjectOfType(typeof(SeasonManager));
			return instance;
		}
	}
	
	public float seasonTime = 30;
	public float timeApplyWinter = 3;
	
	/// <summary>
	/// Indexed by activeSeason, from 0 to 3, and progress holds one value per season in the same
	/// order.
	/// </summary>
	private string[] seasons = {"spring", "summer", "autumn", "winter"};
	private float[] progress = new float[4];
	private int activeSeason;
	
	//####################################################################
	public string ActiveSeason{
		get{
			return seasons[activeSeason];
		}
	}
	
	public float SpringProgress{
		get{
			return progress[0];
		}
	}
	
	public float SummerProgress{
		get{
			return progress[1];
		}
	}
	
	public float AutumnProgress{
		get{
			return progress[2];
		}
	}
	
	public float WinterProgress{
		get{
			return progress[3];
		}
	}
	
	//####################################################################
	void Start () {
		Init();
	}
	
	//####################################################################
	void Init(){
		// The run starts after the last saved season, with the seasons passed already full.
		if(SaveSeasonManager.Instance.IsSaveSpring) activeSeason = 1;
		if(SaveSeasonManager.Instance.IsSaveSummer) activeSeason = 2;
		if(SaveSeasonManager.Instance.IsSaveAutumn) activeSeason = 3;
		
		for(int i = 0; i < activeSeason; i++){
			progress[i] = 1;
		}
		
		ScoreManager.Instance.SpringProgress = progress[0];
		ScoreManager.Instance.SummerProgress = progress[1];
		ScoreManager.Instance.AutumnProgress = progress[2];
	}
	
	//####################################################################
	void OnEnable(){
		GameManager.play += RunManager;
	}
	
	//####################################################################
	void OnDisable(){
		GameManager.play -= RunManager;
	}
	
	//####################################################################
	void RunManager(){
		StartCoroutine(Manager());
	}
	
	//####################################################################
	IEnumerator Manager(){
		// A run that starts in winter never steps into it below, so winter has to begin here.
		if(activeSeason == 3){
			RunWinter();
		}
		
		while(true){
			// With seasonTime 30, a frame of 0.02 scaled seconds adds 0.02 / 30 ≈ 0.00067, so a
			// season lasts 30 scaled seconds; Min holds it at 1.
			progress[activeSeason] = Mathf.Min(progress[activeSeason] + Time.deltaTime / seasonTime, 1);
			
			if(progress[activeSeason] >= 1 && activeSeason < 3){
				activeSeason++;
				if(activeSeason == 3){
					RunWinter();
				}
			}
			yield return null;
		}
	}
	
	//####################################################################
	void RunWinter(){
		WinterManager.Instance.ActiveMode(timeApplyWinter);
		StartCoroutine(WinterGeneration());
	}
	
	//####################################################################
	IEnumerator WinterGeneration(){
		while(true){
			// WaitForSeconds counts scaled time, so no objects are made while timeScale is 0.
			yield return new WaitForSeconds(1);
			WinterManager.Instance.CreateObject();
		}
	}
}
