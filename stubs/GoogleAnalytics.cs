// Stands in for the Google Analytics plug-in: a screen logged is only said in the log.
using UnityEngine;

public class GoogleAnalytics : MonoBehaviour {

	public static GoogleAnalytics instance;		//the scene's GoogleAnalytics

	void Awake ()
	{
		instance = this;
	}

	public void LogScreen (string title)
	{
		Debug.Log("Analytics screen: " + title);
	}
}
