using UnityEngine;
using System.Collections;

/// <summary>
/// Eases Time.timeScale to a value over real seconds, so it also runs while time is frozen.
/// </summary>
public class TimeScaleManager : MonoBehaviour {
	
	private static TimeScaleManager instance;
	public static TimeScaleManager Instance { 
		get {
			if(instance == null)
				instance = (TimeScaleManager) FindObjectOfType(typeof(TimeScaleManager));
			return instance;
		}
	}
	
	private Coroutine manager;
	
	//####################################################################
	public void Edit(float timeScale, float time){
		// A new edit replaces the running one.
		if(manager != null){
			StopCoroutine(manager);
		}
		manager = StartCoroutine(Manager(timeScale, time));
	}
	
	//####################################################################
	IEnumerator Manager(float timeScale, float time){
		float start = Time.realtimeSinceStartup;
		float from = Time.timeScale;
		
		while (Time.realtimeSinceStartup < start + time){
			Time.timeScale = Mathf.Lerp(from, timeScale, (Time.realtimeSinceStartup - start) / time);
			yield return null;
		}
		
		Time.timeScale = timeScale;
	}
}
