// Stand-in for the Flurry analytics SDK: it logs each event and sends nothing.
using UnityEngine;

public class FlurryAnalytics
{
    static readonly FlurryAnalytics instance = new FlurryAnalytics();

    public static FlurryAnalytics Instance()
    {
        return instance;
    }

    public void LogEvent(string eventName)
    {
        Debug.Log("Analytics event: " + eventName);
    }
}
