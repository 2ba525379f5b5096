/*
 * RunGameover marks game over, notifies subscribers, starts GameOverAnim and then calls
 * TimeScaleManager.Edit(0f, 1f). All waits use WaitForRealSeconds, so the sequence advances even
 * when Time.timeScale is 0. After 1 s the menu and finish text appear. After 3 more seconds the
 * mask turns white, and 1.5 s after that LoadLevelManager reloads the level.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Game-over variant with no continue countdown. It freezes time, shows the finish text, fades the
/// camera mask, raises its own gameOverActive and reloads the level.
/// </summary>
public class GameOverAutoReloadManager : MonoBehaviour {
	
	private static GameOverAutoReloadManager instance = null;
	public static GameOverAutoReloadManager Instance { 
		get {
			if(instance == null)
				instance = (GameOverAutoReloadManager) FindObjectOfType(typeof(GameOverAutoReloadManager));
			return instance;
		}
	}
	
	public GameObject menu;
	
	public GameObject finishText;
	
	public GameObject bg;
	
	private bool _isGameOver;
	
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
		menu.SetActive(true);
	}
	
	//####################################################################
	public void DeactiveMenu(){
		menu.SetActive(false);
	}
	
	
	//####################################################################
	public void RunGameover(){
		// The flag is set but not checked in this class, so every call repeats the event and the
		// whole animation.
		_isGameOver = true;
		
		if(gameOverActive != null){
			gameOverActive();
		}
		
		StartCoroutine(GameOverAnim());
		
		// StartCoroutine has already run GameOverAnim up to its first wait, so the animation
		// starts before this call.
		TimeScaleManager.Instance.Edit(0f, 1f);
	}
	
	//####################################################################
	IEnumerator GameOverAnim(){
		
		yield return StartCoroutine(WaitForRealSeconds(1));
		
		
		ActiveMenu();
		
		finishText.SetActive(true);
		
		CameraMaskManager.Instance.Edit(new Color(0,0,0,0), 0.75f, 1);
		// setIgnoreTimeScale(true) lets the 1 s easeOutCubic slide to local z 0.35 play while
		// scaled time is stopped.
		LeanTween.moveLocalZ(finishText, 0.35f, 1).setEase(LeanTweenType.easeOutCubic).setIgnoreTimeScale(true);
		
		
		yield return StartCoroutine(WaitForRealSeconds(3));
		
		CameraMaskManager.Instance.EditCol(new Color(1,1,1,1), 1);
		
		// The reload comes 1.5 s after the mask turns white.
		StartCoroutine(AutoReload());
	}
	
	//####################################################################
	IEnumerator WaitForRealSeconds(float delay) {
		
		float start = Time.realtimeSinceStartup;
		
		// Yields once per frame until real time reaches start + delay. For example, a start of
		// 10.0 with a delay of 1 ends on the first frame at or after 11.0.
		while (Time.realtimeSinceStartup < start + delay)
		 {
		  yield return null;
		 }
	}
	
	//####################################################################
	IEnumerator AutoReload(){
		yield return StartCoroutine(WaitForRealSeconds(1.5f));
		
		LoadLevelManager.Instance.ReloadLevel();
	}
}
