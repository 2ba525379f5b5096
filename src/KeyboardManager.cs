/*
 * Polls the Space key once a frame from a coroutine started in Start, and raises the static
 * keyDown event with Key.Space only when some handler is subscribed.
 */
using UnityEngine;
using System.Collections;

public class KeyboardManager : MonoBehaviour {
	
	public enum Key { Space }
	
	//######################  EVENTS ###################################
	public delegate void KeyDown(Key key);
	public static event KeyDown keyDown;
	
	//####################################################################
	void Start () {
		StartCoroutine (Manager());
	}
	
	//####################################################################
	IEnumerator Manager(){
		while(true){
			if(Input.GetKeyDown(KeyCode.Space) && keyDown != null){
				keyDown(Key.Space);
			}
			yield return null;
		}
	}
}
