/*
 * Runs game over with a continue countdown. RunGameover acts only while GameManager reports a
 * game, and only once until DeactiveMenu clears the flag. It logs a level loss and raises
 * gameOverActive, then shows the game-over menu after 1 real second. It also calls
 * TimeScaleManager.Edit(0f, 1f) and counts down timerToContinue seconds. When the count ends,
 * infinite mode picks a follow-up menu from the save state of each season, and other modes play
 * the finish animation and reload the level. DeactiveMenu, called by ContinueGameManager on a
 * matching purchase, hides every menu and stops the countdown.
 */
using UnityEngine;
using System.Collections;

public class GameOverManager : MonoBehaviour {
	
	private static GameOverManager instance = null;
	public static GameOverManager Instance { 
		get {
			if(instance == null)
				instance = (GameOverManager) FindObjectOfType(typeof(GameOverManager));
			return instance;
		}
	}
	
	public GameObject gameoverMenu_0;
	public GameObject gameoverMenu_1;
	public GameObject menu_0;
	public GameObject menu_1;
	public GameObject menu_2;
	
	public GameObject finishText;
	
	public GameObject[] timerLabel;
	
	public GameObject saveSpringBut;
	public GameObject saveSummerBut;
	public GameObject saveAutumnBut;
	
	private bool _isGameOver;
	
	/// <summary>
	/// Keeps the countdown's handle so DeactiveMenu can stop it. Only this coroutine is stopped,
	/// not GameOverAnim.
	/// </summary>
	private Coroutine gameOverTimer;
	
	/// <summary>
	/// With 30, the labels show 30 down to 0 with one real second between them, so the follow-up
	/// menu appears about 30 seconds after RunGameover.
	/// </summary>
	public int timerToContinue = 30;
	
	//####################################################################
	public bool IsGameOver{
		get{
			return _isGameOver;
		}
	}
	
	//######################  EVENTS ###################################
	public delegate void GameOverActive();
	public static event GameOverActive gameOverActive;
	
	//####################################################################
	public void ActiveMenu(){
		// Infinite mode uses gameoverMenu_1, and every other mode uses gameoverMenu_0.
		if(GameStateManager.Instance.InfinitiGame){
			gameoverMenu_1.SetActive(true);
		}else{
			gameoverMenu_0.SetActive(true);
		}
	}
	
	//####################################################################
	public void DeactiveMenu(){
		gameoverMenu_0.SetActive(false);
		gameoverMenu_1.SetActive(false);
		menu_0.SetActive(false);
		menu_1.SetActive(false);
		menu_2.SetActive(false);
		// Clearing the flag after a continue lets the next RunGameover run the whole flow again.
		_isGameOver = false;
		
		if(gameOverTimer != null){
			StopCoroutine(gameOverTimer);
		}
	}
	
	
	//####################################################################
	public void RunGameover(){
		// Repeated calls during one game over do nothing, because _isGameOver stays true until
		// DeactiveMenu.
		if(GameManager.Instance.IsGame && !_isGameOver){
			AnalytiAll.EventManager.LevelLose("World 1", string.Empty);
			_isGameOver = true;
			
			if(gameOverActive != null){
				gameOverActive();
			}
			
			StartCoroutine(GameOverAnim());
			
			TimeScaleManager.Instance.Edit(0f, 1f);
			// The handle is stored so a continue can cancel the countdown. GameOverAnim runs
			// alongside and is not tracked.
			gameOverTimer = StartCoroutine(GameOverTimer());
		}
	}
	
	//####################################################################
	IEnumerator GameOverAnim(){
		
		yield return StartCoroutine(WaitForRealSeconds(1));
		
		ActiveMenu();
	}
	
	//####################################################################
	IEnumerator WaitForRealSeconds(float delay) {
		
		float start = Time.realtimeSinceStartup;
		
		while (Time.realtimeSinceStartup < start + delay)
		 {
		  yield return null;
		 }
	}
	
	//####################################################################
	IEnumerator GameOverTimer(){
		int _time = timerToContinue;
		while (true) {
			
			// During a purchase the label is not updated and the count is not decremented, but the
			// real-second wait still runs, so the countdown pauses.
			if(!IAP.m_PurchaseInProgress ){
				//show time label
				ShowTimer(_time);
				
				// Checked after showing, so 0 is displayed before the loop exits.
				if(_time <= 0){
					break;
				}
				_time--;
			}
			
			yield return StartCoroutine(WaitForRealSeconds(1));
		}
		
		gameoverMenu_0.SetActive(false);
		gameoverMenu_1.SetActive(false);
		
		// Infinite mode chooses among menu_0, menu_1 and menu_2. Other modes go to the finish
		// animation and the level reload.
		if(GameStateManager.Instance.InfinitiGame){
			// When all three seasons are saved, menu_2 appears if SaveProgressManager holds a
			// save, and menu_1 otherwise.
			if(SaveSeasonManager.Instance.IsSaveSpring && SaveSeasonManager.Instance.IsSaveSummer && SaveSeasonManager.Instance.IsSaveAutumn){
				if (SaveProgressManager.Instance.IsSave) {
					menu_2.SetActive(true);
				}else{
					menu_1.SetActive(true);
				}
			}else{
				DeactiveAllSaveBut();
				// The exact season string picks the previous season's save button: summer offers
				// spring, autumn offers summer and winter offers autumn, each shown with menu_0.
				// If that season is already saved, summer and autumn show menu_2 and winter shows
				// menu_1. Any other value, such as spring, shows menu_2.
				if(SeasonManager.Instance.ActiveSeason == "summer"){
					if(!SaveSeasonManager.Instance.IsSaveSpring){
						saveSpringBut.SetActive(true);
						menu_0.SetActive(true);
					}else{
						menu_2.SetActive(true);
					}
				}else if(SeasonManager.Instance.ActiveSeason == "autumn"){
					if(!SaveSeasonManager.Instance.IsSaveSummer){
						saveSummerBut.SetActive(true);
						menu_0.SetActive(true);
					}else{
						menu_2.SetActive(true);
					}
				}else if(SeasonManager.Instance.ActiveSeason == "winter"){
					if(!SaveSeasonManager.Instance.IsSaveAutumn){
						saveAutumnBut.SetActive(true);
						menu_0.SetActive(true);
					}else{
						menu_1.SetActive(true);
					}
				}else{
					menu_2.SetActive(true);
				}
			}
		}else{
			StartCoroutine(GameOverFirstAnim());
		}
	}
	
	//####################################################################
	void DeactiveAllSaveBut(){
		saveSpringBut.SetActive(false);
		saveSummerBut.SetActive(false);
		saveAutumnBut.SetActive(false);
	}
	
	//####################################################################
	void ShowTimer(float time){
		foreach(GameObject lab in timerLabel){
			// The int count arrives as a float and is appended after the localized "timer" word,
			// so 5 prints as "5".
			lab.GetComponent<UILabel>().text = Words.GetWords("timer") + time;
		}
	}
	
	//####################################################################
	IEnumerator GameOverFirstAnim(){
		
		yield return StartCoroutine(WaitForRealSeconds(1));
		
		finishText.SetActive(true);
		
		CameraMaskManager.Instance.Edit(new Color(0,0,0,0), 0.75f, 1);
		LeanTween.moveLocalZ(finishText, 0.35f, 1).setEase(LeanTweenType.easeOutCubic).setIgnoreTimeScale(true);
		
		
		yield return StartCoroutine(WaitForRealSeconds(3));
		
		CameraMaskManager.Instance.EditCol(new Color(1,1,1,1), 1);
		
		StartCoroutine(AutoReload());
	}
	
	//####################################################################
	IEnumerator AutoReload(){
		yield return StartCoroutine(WaitForRealSeconds(1.5f));
		
		LoadLevelManager.Instance.ReloadLevel();
	}
}
