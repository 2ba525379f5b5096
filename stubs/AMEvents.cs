// Stand-in for the ad service (AMEvents): no ads are shown; it logs what it would do. The host raises
// an ad's cross click with Ad.ClickCross.
using System;
using UnityEngine;

namespace AMEvents
{
	public static class AMEvents
	{
		public static bool isInit = true;
	}

	public static class Ad
	{
		public static event Action CrossClicked;
		public static void ClickCross() => CrossClicked?.Invoke();
		public static void EnableCross(bool enable) => Debug.Log("Ad: cross " + (enable ? "on" : "off"));

		public static class Banner
		{
			internal static bool disabled;
			public static void DisableAd() { disabled = true; Debug.Log("Ad: banner off"); }
			public static bool IsAdDisabled() => disabled;
		}

		public static class Interstitial
		{
			public static void ShowInterstitial() => Debug.Log("Ad: interstitial shown");
		}
	}
}
