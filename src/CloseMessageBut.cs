/*
 * Click handler that asks the shared NoInternetMessageManager to remove the open popup.
 */
using UnityEngine;

public class CloseMessageBut : MonoBehaviour
{
	void OnClick()
	{
		NoInternetMessageManager.instance.CloseMessage();
	}
}
