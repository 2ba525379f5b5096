using UnityEngine;

/// <summary>
/// Kept from the start scene: the store build and the ad state.
/// </summary>
public class InitSceneLoader : MonoBehaviour
{
	private static InitSceneLoader instance = null;
	public static InitSceneLoader Instance
	{
		get
		{
			if (instance == null) instance = (InitSceneLoader)FindObjectOfType(typeof(InitSceneLoader));
			return instance;
		}
	}
	
	public bool isGoogle = false;
	
	public bool IsDisableAd()
	{
		return AMEvents.Ad.Banner.IsAdDisabled();
	}
}
