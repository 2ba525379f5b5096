/*
 * Drives a winter look and spawns obstacles. Init sets the fir material to a fixed green and
 * restores the tree material from the colour saved in a static field. ActiveMode and DeactiveMode
 * tween both materials towards white or back over timeApply seconds. CreateObject takes a pooled
 * copy of a randomly chosen prefab and places it at the generation point under parentObj.
 */
using UnityEngine;

public class WinterManager : MonoBehaviour
{
	
	private static WinterManager instance;
	public static WinterManager Instance
	{
		get
		{
			if (instance == null) instance = (WinterManager)FindObjectOfType(typeof(WinterManager));
			return instance;
		}
	}

	public Material matTree_0;
	public Material matFir;
	// Materials keep their colour across scene loads, so the tree's own colour is saved once.
	private static Color? colTree;
	public GameObject parentObj;
	public GameObject generationPoint;

	public GameObject particleSystem;

	public GameObject[] tree_0;
	public GameObject[] tree_1;
	public GameObject[] otherBarrier;


	void Start()
	{
		Init();
	}

	
	
	void Init()
	{
		matFir.color = new Color32(158,255,146,255);
		// DeactiveMode reads colTree.Value, so Init must have run at least once before it is
		// called.
		if (colTree == null) colTree = matTree_0.color;
		matTree_0.color = colTree.Value;
	}
	
	public void ActiveMode(float timeApply)
	{
		// LeanTween.value starts from the material's current colour, so a call made mid-tween
		// continues from wherever the colour is.
		LeanTween.value (gameObject, ApplyColorTree, matTree_0.color, new Color32(255,255,255,255), timeApply);
		LeanTween.value (gameObject, ApplyColorFir, matFir.color, new Color32(255,255,255,255), timeApply);
	}
	
	public void DeactiveMode(float timeApply)
	{
		LeanTween.value (gameObject, ApplyColorTree, matTree_0.color, colTree.Value, timeApply);
		LeanTween.value (gameObject, ApplyColorFir, matFir.color, new Color32(101, 212, 87,255), timeApply);
	}
	
	void ApplyColorTree(Color col)
	{
		matTree_0.color = col;
	}
	
	void ApplyColorFir(Color col)
	{
		matFir.color = col;
	}

	public void CreateObject()
	{
		// The pool is asked for an object by the chosen prefab's name.
		GameObject gO = PoolManager.Instance.CreateObj (SelectObject().name);
		gO.transform.position = generationPoint.transform.position;
		gO.transform.eulerAngles = generationPoint.transform.eulerAngles;
		gO.transform.parent = parentObj.transform;
	}

	GameObject SelectObject()
	{
		// z is 0, 1 or 2 with equal odds, so each group gets a third of the picks regardless of
		// its size. For example, with 4 tree_0 and 2 tree_1 prefabs, each tree_1 prefab comes up
		// 1/6 of the time and each tree_0 prefab 1/12.
		int z = Random.Range (0, 3);

		if (z == 0) 
		{
			int i = Random.Range(0,tree_0.Length);
			return tree_0[i];
		}
		if (z == 1) 
		{
			int i = Random.Range(0,tree_1.Length);
			return tree_1[i];
		}
		
		int z1 = Random.Range(0,otherBarrier.Length);
		return otherBarrier[z1];
	}
}
