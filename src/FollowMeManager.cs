using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// Chains followers behind this object. Each follower trails the one before it by bondDistance
/// along that one's back axis, once per physics step.
/// </summary>
public class FollowMeManager : MonoBehaviour {
	
	public List<GameObject> followers = new List<GameObject>();
	public float bondDistance = 2.0f;
	public float bondDamping = 10.0f;
	
	public float dist = 5;
	
	Quaternion wantedRotation;
	Vector3 wantedPosition;
	
	//####################################################################
	void Start () {
		StartCoroutine(Manager());
	}
	
	//####################################################################
	IEnumerator Manager(){
		while(true){
			for (int i = 0; i < followers.Count; i++)
			{
				// Get reference to this follower
				Transform prevFollower;
				
				// Set up prevFollower - the person we're following. Make it be this for the first follower
				if(i == 0){
					prevFollower = gameObject.transform;
				}else{
					prevFollower = followers[i - 1].transform;
				}
				
				// Get the current follower in the list
				Transform follower = followers[i].transform;
				
				// call DelayedMovement for each follower
				DelayedMovement(prevFollower, follower);
			}
			yield return new WaitForFixedUpdate();
		}
	}
	
	// DelayedMovement - move the followers with a delay
	void DelayedMovement(Transform prevFollower, Transform follower)
	{
		// Calculate current position and wanted position
		wantedPosition = prevFollower.TransformPoint(0, 0, -bondDistance);
		// Lerp clamps t. At bondDamping 10 and a 0.02 step, 20% of the gap closes per step, and
		// any product of 1 or more snaps the follower into place.
		follower.transform.position =  Vector3.Lerp(follower.transform.position, wantedPosition, Time.deltaTime * bondDamping);
		
		// Uses the leader's up vector so the chain rolls with the object in front.
		wantedRotation = Quaternion.LookRotation(prevFollower.position - follower.transform.position, prevFollower.up);
		follower.transform.rotation = Quaternion.Slerp(follower.transform.rotation, wantedRotation, Time.deltaTime * bondDamping);
	}
}
