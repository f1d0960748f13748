// Stand-in for the GameAnalytics analytics service (GameAnalyticsSDK): design events are logged
// to the console instead of being sent.
using UnityEngine;

namespace GameAnalyticsSDK
{
	public static class GameAnalytics
	{
		public static void NewDesignEvent(string eventName)
		{
			Debug.Log("Design event: " + eventName);
		}
	}
}
