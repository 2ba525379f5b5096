/*
 * When either game-over manager raises gameOverActive, this plays the explosion particles and
 * hides the dragon object. When ContinueGameManager raises runContinueGame, the dragon is shown
 * again. Handlers are attached in OnEnable and removed in OnDisable, so a disabled component
 * ignores all three events.
 */
using UnityEngine;

public class DragonKillEffectManager : MonoBehaviour {
	
	public GameObject dragonObj;
	public GameObject explosion;
	
	//####################################################################
	void OnEnable(){
		GameOverManager.gameOverActive += Kill;
		GameOverAutoReloadManager.gameOverActive += Kill;
		ContinueGameManager.runContinueGame += ContinueGame;
	}
	
	//####################################################################
	void OnDisable(){
		GameOverManager.gameOverActive -= Kill;
		GameOverAutoReloadManager.gameOverActive -= Kill;
		ContinueGameManager.runContinueGame -= ContinueGame;
	}
	
	//####################################################################
	void Kill(){
		// The particle system is looked up on each kill, so explosion must carry a ParticleSystem
		// component.
		explosion.GetComponent<ParticleSystem>().Play();
		dragonObj.SetActive(false);
	}
	//####################################################################
	void ContinueGame(){
		dragonObj.SetActive(true);
	}
}
