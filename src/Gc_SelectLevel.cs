/*
 * Runs the level-select scene. On load it applies the stored music preference, empties the loading
 * bar, and unlocks or greys out the second and third level buttons from saved progress. Level
 * buttons call FncButtonPress to show one description panel, and Start then picks the scene whose
 * panel is active. It loads that scene asynchronously through LevelLoading, which feeds progress
 * into the bar each frame. Escape and the MainMenu button return to the menu scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class Gc_SelectLevel : MonoBehaviour
{

	private Ads _ads;
	public RectTransform Image_Loading1, Image_Loading2, Image_Loading3;
	private RectTransform LoadingTransform;
	private Animator anim1;
	public Button Button_Level1, Button_Level2, Button_Level3;
	public GameObject Image_BgMask1, Image_BgMask2, Image_BgMask3;
	public GameObject Button1Text, Button2Text, Button3Text;
	public GameObject Panel_Level1_Description;
	public GameObject Panel_Level2_Description;
	public GameObject Panel_Level3_Description;
	private Image LoadingBar;
	private GameObject GameController;
	
	private AsyncOperation async;		//to store a reference for yield return
	
	private float Loading2PosX, Loading2PosY;
	private bool IsLoading;

	public void ShowInterstitialAds()
	{
		if (_ads.IsFreeVersion)
		{
			_ads.RequestInterstitialAd();
		}
	}
	void Awake ()
	{

		_ads = GameObject.FindGameObjectWithTag("AdsGameObject").GetComponent<Ads>();
		GameController = GameObject.FindGameObjectWithTag("GameController");
		
		// A missing Music key reads as 0, which disables the source; any value other than 0 or 1
		// leaves the source as it is.
		if (PlayerPrefs.GetInt("Music") == 1)
		{
			GameController.GetComponent<AudioSource>().enabled = true;
		}
		else if (PlayerPrefs.GetInt("Music") == 0)
		{
			GameController.GetComponent<AudioSource>().enabled = false;
		}
		
		// The bar is looked up by name, so the scene needs an object called Image_LoadBar with an
		// Image component.
		LoadingBar = GameObject.Find("Image_LoadBar").GetComponent<Image>();
		LoadingBar.fillAmount = 0;
		
		// All masks start active, and Start hides the mask of each level that is still locked.
		Image_BgMask1.SetActive(true);
		Image_BgMask2.SetActive(true);
		Image_BgMask3.SetActive(true);
	}
	// Use this for initialization
	void Start () {

		ShowInterstitialAds();

		if (GoogleAnalytics.instance)
		{
			GoogleAnalytics.instance.LogScreen("Main Menu");
		}
		// Any value of 1 or more under Scene1LevelId unlocks level two by enabling its button and
		// restoring full colour. A value of 0 or a missing key disables the button and tints it
		// and its icon dark grey (50, 50, 50).
		if (PlayerPrefs.GetInt("Scene1LevelId")>=1)
		{
			Button_Level2.GetComponent<Button>().enabled = true;
			Button_Level2.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
			Button_Level2.gameObject.transform.FindChild("Image").GetComponent<Image>().color = new Color32 (255, 255, 255, 255);
			Button2Text.SetActive(false);
			Image_BgMask2.SetActive(true);
		}
		else
		{
			Button_Level2.GetComponent<Button>().enabled = false;
			Button_Level2.GetComponent<Image>().color = new Color32(50, 50, 50, 255);
			Button_Level2.gameObject.transform.FindChild("Image").GetComponent<Image>().color = new Color32 (50, 50, 50, 255);
			Button2Text.SetActive(true);
			Image_BgMask2.SetActive(false);
		}
		
		// Level three follows the same rule, using Scene2LevelId.
		if (PlayerPrefs.GetInt("Scene2LevelId")>=1)
		{
			Button_Level3.GetComponent<Button>().enabled = true;
			Button_Level3.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
			Button_Level3.gameObject.transform.FindChild("Image").GetComponent<Image>().color = new Color32 (255, 255, 255, 255);
			Button3Text.SetActive(false);
			Image_BgMask3.SetActive(true);
		}
		else
		{
			Button_Level3.GetComponent<Button>().enabled = false;
			Button_Level3.GetComponent<Image>().color = new Color32(50, 50, 50, 255);
			Button_Level3.gameObject.transform.FindChild("Image").GetComponent<Image>().color = new Color32 (50, 50, 50, 255);
			Button3Text.SetActive(true);
			Image_BgMask3.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (Input.GetKey(KeyCode.Escape))
		{
			Application.LoadLevel("S1_MainMenu");
		}
	}
	
	public void FncButtonPress(string buttonName)
	{
		switch (buttonName)
		{
		// Each level case leaves exactly one description panel active, and the Start case relies
		// on this to choose a scene.
		case "Scene1":
			Panel_Level1_Description.SetActive(true);
			Panel_Level2_Description.SetActive(false);
			Panel_Level3_Description.SetActive(false);
			break;
		case "Scene2":
			Panel_Level1_Description.SetActive(false);
			Panel_Level2_Description.SetActive(true);
			Panel_Level3_Description.SetActive(false);
			break;
		case "Scene3":
			Panel_Level1_Description.SetActive(false);
			Panel_Level2_Description.SetActive(false);
			Panel_Level3_Description.SetActive(true);
			break;
		case "Start":
			// GameObject.Find returns only active objects, so these checks test which description
			// panel is shown, in level order; if no panel is active, no load starts.
			if (GameObject.Find("Panel_Level1_Description"))
			{
				StartCoroutine(LevelLoading("S3_Lvl1_ArmyBase"));
			}
			else if (GameObject.Find("Panel_Level2_Description"))
			{
				StartCoroutine(LevelLoading("S4_Lvl1_Terrain"));
			}
			else if (GameObject.Find("Panel_Level3_Description"))
			{
				StartCoroutine(LevelLoading("S5_Lvl1_CityDestroyed"));
			}
			break;
		case "Upgrade":
			Application.LoadLevel("S2b_Accessories");
			break;
		case "MainMenu":
			Application.LoadLevel("S1_MainMenu");
			break;
		}
	}
	
	/// <summary>
	/// Copies load progress into the bar once per frame until the operation reports done; both
	/// progress and fillAmount use a 0 to 1 range.
	/// </summary>
	public IEnumerator LevelLoading(string levelName)
	{
		// non-blocking!
		async = Application.LoadLevelAsync(levelName);
		while(!async.isDone)
		{
			// display progress, wait for next frame
			LoadingBar.fillAmount = async.progress;
			
			Debug.Log(async.progress);
			yield return null;
		}
	}

}//class ends here
