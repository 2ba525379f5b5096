/*
 * Polls Escape every frame. It quits in two states: neither playing nor game over, or playing with
 * game over shown.
 */
using UnityEngine;
using System.Collections;

public class ESCManager : MonoBehaviour {
	
	//####################################################################
	void Start () {
		StartCoroutine (Manager());
	}
	
	//####################################################################
	IEnumerator Manager(){
		while(true){
			if(Input.GetKeyDown(KeyCode.Escape))
			{
				// While a game is running without game over, Escape does nothing.
				if(!GameManager.Instance.IsGame && !GameOverManager.Instance.IsGameOver){
					Application.Quit();
					print("Exit");
				}else if(GameManager.Instance.IsGame && GameOverManager.Instance.IsGameOver){
					Application.Quit();
					print("Exit");
				}
			}
			yield return null;
		}
	}
}
