/*
 * Tracks overall progress as the average of four season progress values and draws it on NGUI
 * widgets. After GameManager raises play, a coroutine polls SeasonManager every frame. A season's
 * value only grows, and only while that season is active. The average raises thisProgress, which
 * can raise bestProgress in PlayerPrefs. At 0.95, a saved game snaps to 1 and an unsaved one drops
 * just below 0.95. After that the display and the stored best stop changing.
 */
using UnityEngine;
using System.Collections;
using System;

public class ScoreManager : MonoBehaviour {

	private static ScoreManager instance;
	public static ScoreManager Instance { 
		get {
			if(instance == null)
				instance = (ScoreManager) FindObjectOfType(typeof(ScoreManager));
			return instance;
		}
	}
	
	public GameObject[] scoreLabel;
	public GameObject[] bestLabel;
	
	public GameObject springProgressLabel;
	public GameObject summerProgressLabel;
	public GameObject autumnProgressLabel;
	public GameObject winterProgressLabel;
	
	private float springProgress;
	private float summerProgress;
	private float autumnProgress;
	private float winterProgress;
	
	/// <summary>
	/// A fraction from 0 to 1, drawn as fillAmount 1 - thisProgress.
	/// </summary>
	private float thisProgress;
	private float bestProgress;
	
	public GameObject[] thisProgressObj;
	public GameObject[] bestProgressObj;
	
	public GameObject[] percentLabel;
	
	public float SpringProgress{
		set{
			springProgress = value;
		}
	}
	
	public float SummerProgress{
		set{
			summerProgress = value;
		}
	}
	
	public float AutumnProgress{
		set{
			autumnProgress = value;
		}
	}
	
	public float WinterProgress{
		set{
			winterProgress = value;
		}
	}
	
	public float BestProgress{
		get{
			return bestProgress;
		}
	}
	
	//####################################################################
	void Start () {
		Init();
	}
	
	//####################################################################
	void Init(){
		
		// Reads 0 when nothing has been stored yet.
		bestProgress = PlayerPrefs.GetFloat("bestProgress", 0f);
		
		// Resumes from saved progress only when a save exists; otherwise thisProgress starts at 0.
		if (SaveProgressManager.Instance.IsSave) {
			thisProgress = SaveProgressManager.Instance.ProgressSave;
		}
		
		ShowThisProgress();
		ShowBestProgress();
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
	void SetSpringProgress(float progress){
		// Keeps the season's highest value and ignores readings taken while another season is
		// active. Each of the four setters follows the same rule.
		if(progress > springProgress && SeasonManager.Instance.ActiveSeason == "spring"){
			springProgress = progress;
		}
	}
	
	//####################################################################
	void SetSummerProgress(float progress){
		if(progress > summerProgress && SeasonManager.Instance.ActiveSeason == "summer"){
			summerProgress = progress;
		}
	}
	
	//####################################################################
	void SetAutumnProgress(float progress){
		if(progress > autumnProgress && SeasonManager.Instance.ActiveSeason == "autumn"){
			autumnProgress = progress;
		}
	}
	
	//####################################################################
	void SetWinterProgress(float progress){
		if(progress > winterProgress && SeasonManager.Instance.ActiveSeason == "winter"){
			winterProgress = progress;
		}
	}
	
	
	/// <summary>
	/// Latched at 0.95. Afterwards SumProgress may still raise thisProgress, but it no longer saves
	/// the best or redraws.
	/// </summary>
	bool isBestScoreActive;
	
	//####################################################################
	void SumProgress(){
		float _sumProgress = springProgress + summerProgress + autumnProgress + winterProgress;
		// Every season weighs equally. For example, spring 1, summer 0.6, autumn 0 and winter 0
		// average to 0.4.
		_sumProgress /= 4f;
		
		//#################
		if(_sumProgress > thisProgress){
			thisProgress = _sumProgress;
		}
		
		//#####################################
		if(!isBestScoreActive){
			if(thisProgress >= 0.95f){
				
				if (SaveProgressManager.Instance.IsSave) {
					isBestScoreActive = true;

					// With a save, progress finishes at exactly 1.
					thisProgress = 1;
				}else{
					isBestScoreActive = true;
					
					// The float Random.Range includes both ends, so unsaved progress lands between
					// 0.90 and 0.95. A draw of 0.02 gives 0.93.
					thisProgress = (0.95f -  UnityEngine.Random.Range(0f, 0.05f));
				}
			}
			
			// The best is written only when beaten, so PlayerPrefs keeps the highest value
			// reached.
			if(thisProgress > bestProgress){
				bestProgress = thisProgress;
				PlayerPrefs.SetFloat("bestProgress", thisProgress);
			}
			
			//###########################
			ShowThisProgress();
		}
		
	}
	
	//####################################################################
	void ShowThisProgress(){
		foreach(GameObject progress in thisProgressObj){
			progress.GetComponent<UITexture>().fillAmount = 1f - thisProgress;
		}
	}
	
	//####################################################################
	void ShowBestProgress(){
		foreach(GameObject progress in bestProgressObj){
			// Width grows linearly to 914 at full progress. A best of 0.5 gives 457, and the cast
			// drops fractions.
			progress.GetComponent<UITexture>().width = (int)(bestProgress * 914);
		}
		
		//#########################################
		foreach(GameObject percent in percentLabel){
			// Rounded to two decimals, so 0.4567 shows as 45.67%.
			percent.GetComponent<UILabel>().text = System.Math.Round((bestProgress * 100), 2) + "%";
		}
		
		foreach(GameObject progress in thisProgressObj){
			// This writes the same fill as ShowThisProgress. Init calls this last, so at Start the
			// fill shows the best value rather than the resumed one.
			progress.GetComponent<UITexture>().fillAmount = 1f - bestProgress;
		}
	}
	
	//####################################################################
	IEnumerator ProgressManager(){
		while (true) {
			SetSpringProgress(SeasonManager.Instance.SpringProgress);
			SetSummerProgress(SeasonManager.Instance.SummerProgress);
			SetAutumnProgress(SeasonManager.Instance.AutumnProgress);
			SetWinterProgress(SeasonManager.Instance.WinterProgress);
			SumProgress();
			yield return null;
		}
	}
	
	//####################################################################
	void RunManager (){
		// Each play event starts one more polling coroutine, and none is stopped in this class.
		StartCoroutine(ProgressManager());
	}
}
