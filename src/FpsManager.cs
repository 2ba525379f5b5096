/*
 * At Start, targetFrameRate from the inspector (60 by default) is copied into
 * Application.targetFrameRate.
 */
using UnityEngine;

public class FpsManager : MonoBehaviour {
	
	public int targetFrameRate = 60;
	
	//####################################################################
	void Start () {
		Application.targetFrameRate = targetFrameRate;
	}
}
