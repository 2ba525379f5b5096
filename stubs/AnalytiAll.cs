// Stand-in for the analytics service (AnalytiAll): logs each event instead of sending it.
using UnityEngine;

namespace AnalytiAll
{
	public static class EventManager
	{
		public static void StartLevel(string level, string info) => Send("StartLevel " + level);
		public static void LevelLose(string level, string info) => Send("LevelLose " + level);
		public static void InappPurchaseCompleted(string id) => Send("InappPurchaseCompleted " + id);
		public static void InappPurchaseCancelled(string id) => Send("InappPurchaseCancelled " + id);
		public static void InappPurchaseFailed(string id) => Send("InappPurchaseFailed " + id);
		public static void InappPurchaseRestored(bool success) => Send("InappPurchaseRestored " + success);
		static void Send(string e) => Debug.Log("Analytics: " + e);
	}
}
