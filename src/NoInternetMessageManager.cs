/*
 * Holds the shared instance and creates at most one no-internet popup from the prefab at a time.
 * CloseMessage destroys the popup and allows the next one.
 */
using UnityEngine;

public class NoInternetMessageManager : MonoBehaviour
{
	public static NoInternetMessageManager instance;
	public GameObject messagePrefab;
	
	bool isShowMessage = false;
	GameObject messageObj;
	
	void Start()
	{
		// instance stays null until this Start runs, so callers before that point cannot reach it.
		instance = this;
	}
	
	public void ShowMessage()
	{
		if (!isShowMessage)
		{
			messageObj = Instantiate(messagePrefab) as GameObject;
			messageObj.transform.localPosition = new Vector3(0, 0, 0);
			messageObj.transform.localPosition = new Vector3(0, 1000, 0);
			isShowMessage = true;
		}
	}
	
	public void CloseMessage()
	{
		isShowMessage = false;
		DestroyObject(messageObj);
	}
}
