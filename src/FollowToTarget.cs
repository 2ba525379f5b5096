/*
 * Each frame eases this object's position toward the target by deltaTime * speed. Lerp clamps that
 * fraction to 1, so a very large speed snaps the object straight onto the target. Manager repeats
 * the same step as a coroutine.
 */
using UnityEngine;
using System.Collections;

public class FollowToTarget : MonoBehaviour {
	
	public GameObject target;
	
	public float speed = 1;
	
	//####################################################################
	void Update () {
		gameObject.transform.position = Vector3.Lerp(gameObject.transform.position, target.transform.position, Time.deltaTime * speed);
	}
	
	IEnumerator Manager(){
		while(true){
			gameObject.transform.position = Vector3.Lerp(gameObject.transform.position, target.transform.position, Time.deltaTime * speed);
			yield return null;
		}
	}
}
