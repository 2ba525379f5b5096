/*
 * Every object entering this trigger is passed to PoolManager.DestroyObj.
 */
using UnityEngine;

public class DestroyLevelManager : MonoBehaviour {
	
	//####################################################################
	void OnTriggerEnter(Collider col){
		PoolManager.Instance.DestroyObj(col.gameObject);
	}
}
