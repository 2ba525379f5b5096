/*
 * Every two seconds this spawns a random lighting-shot prefab at a random spawn point and gives it
 * a random rotation. It then pushes the clone with an impulse along that point's forward
 * direction. The prefab and the point are chosen independently. Each clone is instantiated, not
 * pooled.
 */
using UnityEngine;
using System.Collections;

public class EffectGenerationManager : MonoBehaviour {
	
	public GameObject[] pointGeneration;
	public GameObject[] prefabs;
	
	public GameObject[] pointGenerationLightingShot;
	public GameObject[] prefabsLightingShot;
	
	//####################################################################
	void Start () {
		StartCoroutine (Manager());
	}
	
	//####################################################################
	IEnumerator Manager(){
		while(true){
			// WaitForSeconds counts scaled time, so spawning pauses while Time.timeScale is 0.
			yield return new WaitForSeconds(2);
			SelectGeneration();
		}
	}
	
	//####################################################################
	void SelectGeneration(){
		CreateLightingShot();
	}
	
	//####################################################################
	void Create(){
		// Integer Random.Range excludes the maximum, so the index runs from 0 to Length-1. An
		// empty array still yields 0, and the lookup then throws.
		int index = Random.Range(0, prefabs.Length);
		GameObject _pointGeneration = SelectPointGeneration(pointGeneration);
		
		GameObject _cloneObj = Instantiate(prefabs[index]) as GameObject;
		_cloneObj.transform.position = _pointGeneration.transform.position;
		_cloneObj.transform.eulerAngles = _pointGeneration.transform.eulerAngles;
		
		// The forward vector has length 1, so the impulse adds a velocity of 1/mass along the
		// point's facing.
		_cloneObj.GetComponent<Rigidbody>().AddForce(_pointGeneration.transform.forward, ForceMode.Impulse);
	}
	
	//####################################################################
	void CreateLightingShot(){
		int index = Random.Range(0, prefabsLightingShot.Length);
		GameObject _pointGeneration = SelectPointGeneration(pointGenerationLightingShot);
		
		GameObject _cloneObj = Instantiate(prefabsLightingShot[index]) as GameObject;
		_cloneObj.transform.position = _pointGeneration.transform.position;
		// Each Euler angle is an integer from -90 to 89, because the integer overload excludes 90.
		_cloneObj.transform.eulerAngles = new Vector3(Random.Range(-90, 90), Random.Range(-90, 90), Random.Range(-90, 90));
		
		_cloneObj.GetComponent<Rigidbody>().AddForce(_pointGeneration.transform.forward, ForceMode.Impulse);
	}
	
	//####################################################################
	GameObject SelectPointGeneration(GameObject[] array){
		// Same exclusive upper bound as above, so the array must not be empty.
		int index = Random.Range(0, array.Length);
		
		return array[index];
	}
}
