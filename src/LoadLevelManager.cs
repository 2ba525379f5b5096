/*
 * Reloads the active scene by its own name, so all its objects are built again. Instance looks the
 * component up on first use and keeps it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadLevelManager : MonoBehaviour {
	
	private static LoadLevelManager instance;
	public static LoadLevelManager Instance { 
		get {
			if(instance == null)
				instance = (LoadLevelManager) FindObjectOfType(typeof(LoadLevelManager));
			return instance;
		}
	}
	
	//####################################################################
	public void ReloadLevel(){
		SceneManager.LoadScene(SceneManager.GetActiveScene().name);
	}
}
