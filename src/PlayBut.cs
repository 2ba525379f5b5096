/*
 * Starts a run from the title menu on a click or on Space. Controls unlock when LogoManager raises
 * logoAnimEnd or 3 s after Start, whichever comes first. Clicks are ignored while a game runs or a
 * purchase is in progress.
 */
using UnityEngine;
using System.Collections;

public class PlayBut : MonoBehaviour {
	
	private bool isActiveControll;
	
	public GameObject playLabel;
	
	//####################################################################
	void Start () {
		// Alpha starts at 0 so the label fades to full over 1 s after a 1 s delay.
		playLabel.GetComponent<UIWidget>().alpha = 0;
		TweenAlpha.Begin (playLabel, 1, 1).delay = 1;
		
		StartCoroutine (TimerActive());
	}
	
	//####################################################################
	void OnEnable(){
		LogoManager.logoAnimEnd += ActiveControll;
		KeyboardManager.keyDown += KeyDown;
	}
	
	void KeyDown (KeyboardManager.Key key)
	{
		if(key == KeyboardManager.Key.Space){
			OnClick();
		}
	}
	
	//####################################################################
	void OnDisable(){
		LogoManager.logoAnimEnd -= ActiveControll;
		KeyboardManager.keyDown -= KeyDown;
	}
	
	//####################################################################
	void ActiveControll(){
		isActiveControll = true;
	}
	
	//####################################################################
	void OnClick(){
		if(isActiveControll && !GameManager.Instance.IsGame && !IAP.m_PurchaseInProgress){
			AnalytiAll.EventManager.StartLevel("World 1", string.Empty);
			SoundManager.Instance.Play(SoundManager.Instance.tap);
			
			// Play starts at once on the first game or in infinite mode. Otherwise NescManager's
			// menu opens instead.
			if(!GameStateManager.Instance.FirstRunGame || GameStateManager.Instance.InfinitiGame){
				MenuManager.Instance.DeactiveMenu();
				GameManager.Instance.PlayGame();
			}else{
				MenuManager.Instance.DeactiveMenu();
				NescManager.Instance.ActiveMenu();
			}
		}
	}
	
	//####################################################################
	IEnumerator TimerActive(){
		// Scaled-time wait, so it stalls if Time.timeScale is 0 at startup.
		yield return new WaitForSeconds(3);
		ActiveControll();
	}
}
