// Stand-in for the analytics plug-in (GoogleAnalyticsV4): each hit is printed, none is sent.
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
	public void LogEvent (string eventCategory, string eventAction, string eventLabel, long value)
	{
		Debug.Log ("[analytics] event: " + eventCategory + " / " + eventAction + " / " + eventLabel + " / " + value);
	}

	public void LogScreen (string title) => Debug.Log ("[analytics] screen view: " + title);
}
