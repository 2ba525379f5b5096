using UnityEngine;
using System.Collections;

/// <summary>
/// Grows the logo in with a bounce and raises logoAnimEnd when the animation ends.
/// </summary>
public class LogoManager : MonoBehaviour {
	
	//######################  EVENTS ###################################
	public delegate void LogoAnimEnd();
	public static event LogoAnimEnd logoAnimEnd;
	
	public float time = 2;
	
	//####################################################################
	void Start () {
		Vector3 scale = gameObject.transform.localScale;
		gameObject.transform.localScale = Vector3.zero;
		LeanTween.scale(gameObject, scale, time).setEase(LeanTweenType.easeOutBounce);
		StartCoroutine(AnimEnd());
	}
	
	//####################################################################
	IEnumerator AnimEnd(){
		yield return new WaitForSeconds(time);
		
		if(logoAnimEnd != null){
			logoAnimEnd();
		}
	}
}
