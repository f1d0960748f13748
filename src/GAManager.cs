using UnityEngine;

/// <summary>
/// Sends design events to the analytics service.
/// </summary>
public class GAManager : MonoBehaviour
{
    public void LogDesignEvent(string eventName)
    {
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent(eventName);
    }
}
