/*
 * Component with empty Start and Update callbacks, so it adds no behaviour when attached.
 */
using UnityEngine;

public class ContinueGameBut : MonoBehaviour {
	
	//####################################################################
	void Start () {
	}

	//####################################################################
	void Update () {
	}
}
