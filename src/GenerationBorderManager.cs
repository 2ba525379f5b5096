/*
 * Spawns pooled border pieces along two lanes, left and right. GenerationManager places one piece
 * at each generation point. Every frame it then spawns a new piece on a side once the last piece
 * there is farther than distanceGeneration from its point, so pieces follow each other at about
 * that spacing. Each piece comes from PoolManager by prefab name, is placed at the point's
 * position and rotation, and is parented under parentObj. Awake also rotates controller to 90
 * degrees on Z over 5 s, ignoring time scale.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GenerationBorderManager : MonoBehaviour {
	
	private static GenerationBorderManager instance;
	public static GenerationBorderManager Instance { 
		get {
			if(instance == null)
				instance = (GenerationBorderManager) FindObjectOfType(typeof(GenerationBorderManager));
			return instance;
		}
	}
	
	public GameObject[] prefabs;
	
	public GameObject parentObj;
	
	public GameObject generationObject_l;
	public GameObject generationObject_r;
	
	public GameObject generationPoint_l;
	public GameObject generationPoint_r;
	
	private GameObject prevGenerationObj_l;
	private GameObject prevGenerationObj_r;
	
	public GameObject controller;

	public float distanceGeneration = 0.5f;
	
	//####################################################################
	void Awake () {
		Init();
	}
	
	//####################################################################
	void Start () {
		StartCoroutine (GenerationManager());
	}
	
	//####################################################################
	void Init(){
		LeanTween.rotateZ(controller, 90f, 5).setIgnoreTimeScale(true);
	}
	
	//####################################################################
	IEnumerator GenerationManager(){
		
		// These first calls set prevGenerationObj_l and prevGenerationObj_r, which the distance
		// checks below read on every frame.
		CreateObject_l();
		CreateObject_r();
		
		while(true){
			// At most one piece per side spawns each frame. With distanceGeneration 0.5, a last
			// piece 0.6 away triggers the next one, so the gap depends on how far pieces move per
			// frame.
			if((Vector3.Distance(prevGenerationObj_l.transform.position, 
						generationPoint_l.transform.position) > distanceGeneration)){
				
				CreateObject_l();
			}
			
			//#############
			if((Vector3.Distance(prevGenerationObj_r.transform.position, 
						generationPoint_r.transform.position) > distanceGeneration)){
				
				CreateObject_r();
			}
			
			yield return null;
		}
	}
	
	//####################################################################
	IEnumerator MainManager(){
		// Alternates two identical steps. Each step tweens both generation objects to a random
		// local Y within 5 degrees of their starting Y over 0.15 s, so a start of 30 gives angles
		// from 25 to 35.
		Vector3 angle_l = generationObject_l.transform.localEulerAngles;
		Vector3 angle_r = generationObject_r.transform.localEulerAngles;
		
		float angleY_l = angle_l.y;
		float angleY_r = angle_r.y;
		
		while(true){
			
			angle_l.y = Random.Range(angleY_l - 5, angleY_l + 5);
			angle_r.y = Random.Range(angleY_r - 5, angleY_r + 5);
			
			LeanTween.rotateLocal(generationObject_l, angle_l, 0.15f);
			LeanTween.rotateLocal(generationObject_r, angle_r, 0.15f);
			
			// WaitForSeconds uses scaled time, so this jitter stops while Time.timeScale is 0.
			yield return new WaitForSeconds(0.15f);
			
			//############
			angle_l.y = Random.Range(angleY_l - 5, angleY_l + 5);
			angle_r.y = Random.Range(angleY_r - 5, angleY_r + 5);
			
			LeanTween.rotateLocal(generationObject_l, angle_l, 0.15f);
			LeanTween.rotateLocal(generationObject_r, angle_r, 0.15f);
			
			yield return new WaitForSeconds(0.15f);
		}
	}
	
	//####################################################################
	public void CreateObject_l(){
		// The integer overload excludes the maximum, so every prefab from 0 to Length-1 is equally
		// likely.
		int index = Random.Range(0, prefabs.Length);
		
		GameObject cloneObj = PoolManager.Instance.CreateObj(prefabs[index].name);
		
		// This piece becomes the one the next distance check measures from.
		prevGenerationObj_l = cloneObj;
		
		cloneObj.transform.position = generationPoint_l.transform.position;
		cloneObj.transform.eulerAngles = generationPoint_l.transform.eulerAngles;
		
		// The parent is set after placement, and Transform.parent keeps the world pose, so the
		// piece stays on the point.
		cloneObj.transform.parent = parentObj.transform;
	}
	
	//####################################################################
	public void CreateObject_r(){
		int index = Random.Range(0, prefabs.Length);
		
		GameObject cloneObj = PoolManager.Instance.CreateObj(prefabs[index].name);
		
		prevGenerationObj_r = cloneObj;
		
		cloneObj.transform.position = generationPoint_r.transform.position;
		cloneObj.transform.eulerAngles = generationPoint_r.transform.eulerAngles;
		
		cloneObj.transform.parent = parentObj.transform;
	}
}
