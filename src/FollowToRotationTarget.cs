/*
 * Each frame rotates this object toward the target's rotation by the fraction deltaTime * speed.
 */
using UnityEngine;

public class FollowToRotationTarget : MonoBehaviour {
	
	public GameObject target;
	
	public float speed = 1;
	
	//####################################################################
	void Update () {
		gameObject.transform.rotation
			= Quaternion.Lerp(gameObject.transform.rotation, target.transform.rotation, Time.deltaTime * speed);
	}
}
