using UnityEngine;
using System.Collections;

/// <summary>
/// Ends the run when the player meets a barrier, unless a bought continue made the player immune.
/// </summary>
public class PlayerCollisionManager : MonoBehaviour {
	
	private static PlayerCollisionManager instance;
	public static PlayerCollisionManager Instance { 
		get {
			if(instance == null)
				instance = (PlayerCollisionManager) FindObjectOfType(typeof(PlayerCollisionManager));
			return instance;
		}
	}
	
	public float timeImun = 3;
	
	private bool isImun;
	
	//####################################################################
	void OnTriggerEnter(Collider col){
		if(col.gameObject.tag == "barrier" && !isImun && GameManager.Instance.IsGame && !GameOverManager.Instance.IsGameOver){
			SoundManager.Instance.Play(SoundManager.Instance.lose);
			GameOverManager.Instance.RunGameover();
		}
	}
	
	//####################################################################
	public void ActiveImun(){
		StartCoroutine(Imun());
	}
	
	//####################################################################
	IEnumerator Imun(){
		// Real seconds, as time is still coming back from the game-over freeze.
		isImun = true;
		yield return StartCoroutine(WaitForRealSeconds(timeImun));
		isImun = false;
	}
	
	//####################################################################
	IEnumerator WaitForRealSeconds(float delay) {
		float start = Time.realtimeSinceStartup;
		while (Time.realtimeSinceStartup < start + delay)
		{
			yield return null;
		}
	}
}
