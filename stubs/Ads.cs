// Stands in for the ad service: no ad is shown, a request only says that one was asked for.
using System;
using UnityEngine;

public class Ads : MonoBehaviour {

	public bool IsFreeVersion = true;		//the player has bought nothing; only a test may change it

	public void RequestInterstitialAd ()
	{
		Console.WriteLine("An interstitial ad is asked for in " + Application.loadedLevelName);
	}
}
