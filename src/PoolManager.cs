using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Hands out objects by prefab name, reusing those that were given back before instantiating a new one.
/// </summary>
public class PoolManager : MonoBehaviour {
	
	private static PoolManager instance;
	public static PoolManager Instance { 
		get {
			if(instance == null)
				instance = (PoolManager) FindObjectOfType(typeof(PoolManager));
			return instance;
		}
	}
	
	public GameObject[] prefabs;
	
	private List<GameObject> pool = new List<GameObject>();
	
	//####################################################################
	public GameObject CreateObj(string name){
		GameObject obj = pool.Find(o => o.name == name);
		
		if(obj != null){
			pool.Remove(obj);
		}else{
			// The copy keeps the prefab's name, so it can come back to this pool entry.
			obj = Instantiate(System.Array.Find(prefabs, p => p.name == name)) as GameObject;
			obj.name = name;
		}
		
		obj.SetActive(true);
		return obj;
	}
	
	//####################################################################
	public void DestroyObj(GameObject obj){
		obj.SetActive(false);
		pool.Add(obj);
	}
}
