/*
 * Runs the main menu scene. Buttons call FncButtonPress with a string key, which does one of
 * several things: it toggles the sound and music preferences and their paired on/off buttons,
 * swaps the menu and quit panels, opens store pages, or loads the level-select scene after an
 * optional interstitial request. Awake fills the ads and controller references that the handlers
 * use, so it has to run before any button press.
 */
using UnityEngine;

public class Gc_MainMenu : MonoBehaviour {
	
	//public variables
	private Ads _ads;
	public GameObject Panel_MainMenu, Panel_Quit;
	public GameObject BtnSoundOn, BtnSoundOff, BtnMusicOn, BtnMusicOff;
	
	//private variables
	private GameObject GameController;

	/// <summary>
	/// Requests an interstitial only when the ads component reports the free version, and does
	/// nothing otherwise.
	/// </summary>
	public void ShowInterstitialAds()
	{
		if (_ads.IsFreeVersion)
		{
			_ads.RequestInterstitialAd();
		}
	}
	void Awake ()
	{
		
		_ads=GameObject.FindGameObjectWithTag("AdsGameObject").GetComponent<Ads>();
		GameController = GameObject.FindGameObjectWithTag("GameController");
		
		// Each load of this scene resets both preferences to 1, so music and sound start enabled
		// whatever was chosen earlier.
		PlayerPrefs.SetInt("Music", 1);
		PlayerPrefs.SetInt("Sound", 1);
	}

	// Use this for initialization
	void Start () 
	{
		if (GoogleAnalytics.instance)
		{
			GoogleAnalytics.instance.LogScreen("Main Menu");
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		// GetKey is true on every frame the key is held, so this runs repeatedly; it only shows
		// the quit panel, and the No case is what closes it again.
		if (Input.GetKey(KeyCode.Escape))
		{
			Panel_MainMenu.SetActive(false);
			Panel_Quit.SetActive(true);
		}
	}
	
	public void FncButtonPress(string buttonName)
	{
		switch(buttonName)
		{
		case "StartGame":
			ShowInterstitialAds();
			Application.LoadLevel("S2_SelectLevel");
			break;
			
		// The On button is the one shown while sound is enabled, so pressing it stores 0 and swaps
		// to the Off button; the SoundOff case reverses this with 1.
		case "SoundOn":
			PlayerPrefs.SetInt("Sound", 0);
			BtnSoundOn.SetActive(false);
			BtnSoundOff.SetActive(true);
			break;	
			
		case "SoundOff":
			PlayerPrefs.SetInt("Sound", 1);
			BtnSoundOn.SetActive(true);
			BtnSoundOff.SetActive(false);
			break;	
			
		case "MusicOn":
			PlayerPrefs.SetInt("Music", 0);
			BtnMusicOn.SetActive(false);
			BtnMusicOff.SetActive(true);
			// Music changes take effect at once by switching the controller's audio source, not
			// only through the stored preference.
			GameController.GetComponent<AudioSource>().enabled = false;
			break;	
			
		case "MusicOff":
			PlayerPrefs.SetInt("Music", 1);
			BtnMusicOn.SetActive(true);
			BtnMusicOff.SetActive(false);
			GameController.GetComponent<AudioSource>().enabled = true;
			break;		
			
		case "MoreGames":
			Application.OpenURL("https://play.google.com/store/apps/developer?id=zaldenex%20studio&hl=en");
			break;
			
		case "Yes":
			Application.Quit();
			break;		
			
		case "No":
			Panel_MainMenu.SetActive(true);
			Panel_Quit.SetActive(false);
			break;	
			
		case "RateUs":
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.zaldenex.covert.lone.defender.killer");
			break;
			
		case "CityCrimeRide":
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.alranor.city.crime.ride.racing.asphalt");
			break;
			
		case "LionHunting":
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.zaldenex.lion.hunting.shooting.jungle.sniper3d");
			break;
			
		case "HighwaySpeedster":
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.zaldenex.highway.speedster.bike.moto.racing");
			break;
		}
	}
}
