// A plain stand-in of the Google Analytics plug-in, a service that is not rebuilt here: the
// instance is the one created, and LogScreen only prints the screen's name.
using System;
using UnityEngine;

[Serializable]
public class GoogleAnalyticsV3 : MonoBehaviour
{
	public static GoogleAnalyticsV3 instance;

	public GoogleAnalyticsV3()
	{
		instance = this;
	}

	public void LogScreen(string title)
	{
		Debug.Log("LogScreen " + title);
	}
}
