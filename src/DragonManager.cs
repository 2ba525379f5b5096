/*
 * Every frame this object is pinned to the position it had at Start. While the player's isRight
 * flag is false, firstPoint is also eased back toward its own starting position.
 */
using UnityEngine;
using System.Collections;

public class DragonManager : MonoBehaviour {
	
	public GameObject firstPoint;
	
	Vector3 playerPos = Vector3.zero;
	Vector3 firstPointPos = Vector3.zero;
	
	public float speedRotation = 0.025f;

	//####################################################################
	void Start () {
		Init ();
		StartCoroutine (Manager());
	}
	
	//####################################################################
	void Init(){
		playerPos = gameObject.transform.position;
		firstPointPos = firstPoint.transform.position;
	}
	
	//####################################################################
	IEnumerator Manager(){
		while(true){
			
			if (!PlayerController.instance.isRight) {
				// A Lerp factor of deltaTime * 10 closes about a sixth of the remaining gap per
				// frame at 60 fps (1/60 * 10 ≈ 0.17).
				firstPoint.transform.position = Vector3.Lerp (firstPoint.transform.position, 
					firstPointPos, Time.deltaTime * 10);
			}
			
			// Writing the cached start position every frame cancels any drift of this object.
			gameObject.transform.position = playerPos;
			yield return null;
		}
	}
}
