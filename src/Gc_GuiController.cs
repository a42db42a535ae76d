/*
 * Runs the in-game HUD and match flow for a level scene, caching the player, its WeaponController
 * and the ad component in Awake and resetting the panels and counters. Update counts Enemy-tagged
 * objects each frame, and once spawning is flagged complete with none left it shows the passed
 * panel, scores the kills and banks coins, while PlayerIsDead shows the failed panel. UI buttons
 * route through FncButtonPress by name, other scripts report kills through FncEnemyKilled, and
 * FncKillEnemies spends a stored air strike and kills enemies through staggered coroutines that
 * share the Enemies array.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class Gc_GuiController : MonoBehaviour {

	//local variables
	
	private Ads _ads;
	private WeaponController WeaponControllerScript;
	private Gc_LevelController Gc_LevelControllerScript;

	//public variables
	public GameObject Panel_InGame;				//reference to the in Game PANEL UI
	public GameObject Panel_LevelPassed;		//reference to the Level Passed PANEL UI
	public GameObject Panel_LevelFailed;		//reference to the Level Failed PANEL UI
	public GameObject Panel_Paused;				//reference to the Game Paused PANEL UI
	
	public GameObject Ammo_MiniGun;				//reference to the miniGUN AMMO UI
	public GameObject Ammo_Rocket;				//reference to the Rocket AMMO UI
	
	public Text Text_SoldiersKilled;			//ref to the Text_SoldiersKilled UI
	public Text Text_VehiclesDestroyed;			//ref to the Text_VehiclesDestroyed UI
	public Text Text_HeliDestroyed;				//ref to the Text_HeliDestroyed UI
	public Text Text_TotalCoins;				//ref to the Text_TotalCoins UI
	
	/// <summary>
	/// Public flag set from outside; the passed branch in Update needs it true and zero
	/// Enemy-tagged objects, so an empty scene alone does not end the level.
	/// </summary>
	public bool SpawningComplete = false;		//flag to indicate that the spawning is complete or not.
	public bool PlayerIsDead = false;			//flag to indicate that the Player is Dead or not
	public bool ShowAds = false;
	
	//private variables
	private int SoldiersKilled;					//To store the number of SOLDIERS the player has killed
	private int VehiclesDestroyed;				//To store the number of VEHICLES the player has destroyed
	private int HeliDestroyed;					//To store the number of HELI the player has destroyed

	/// <summary>
	/// Guards the coin payout, because the passed branch keeps running every frame after the level
	/// ends.
	/// </summary>
	private bool IncreaseCoins = true;

	/// <summary>
	/// Read by the air-strike loops; the WaitForNextKill coroutines only ever set these back to
	/// true.
	/// </summary>
	private bool KillingPossibleSoldier = true;
	private bool KillingPossibleVehicle = true;
	private int CurrentNumberOfEnemies = 0;		//to store the number of enemies that are left alive.
	/// <summary>
	/// 0 shows the minigun ammo and 1 the rocket ammo; copied from WeaponController once, then
	/// toggled here.
	/// </summary>
	private int CurrentWeaponIndex = 0;
	
	private GameObject Player;
	[HideInInspector]
	public GameObject GoText_Aid;
	[HideInInspector]
	public GameObject GoText_Armor;
	[HideInInspector]
	public GameObject GoText_AirStrike;
	private GameObject[] Enemies;
	private GameObject enemy;

	/// <summary>
	/// Interstitial ads are requested only when the Ads component reports the free version.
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
		// GetComponent on a null result throws, so an object tagged AdsGameObject must exist in
		// the scene.
		_ads=GameObject.FindGameObjectWithTag("AdsGameObject").GetComponent<Ads>();
		// Time.timeScale is global and pause or level end leave it at 0, so a newly loaded scene
		// must set it back to 1.
		Time.timeScale = 1f;
		
		Player = GameObject.FindGameObjectWithTag("Player");
		Gc_LevelControllerScript = this.gameObject.GetComponent<Gc_LevelController>();
		// Needs Player found first, since the controller is looked up among its children.
		WeaponControllerScript = Player.GetComponentInChildren<WeaponController>();
		CurrentWeaponIndex = WeaponControllerScript.CurrentWeapon;
		// Looked up by object name; Start and FncKillEnemies write into these, so they must exist.
		GoText_Aid = GameObject.Find("Text_Aid");
		GoText_Armor = GameObject.Find("Text_Armor");
		GoText_AirStrike = GameObject.Find("Text_AirStrike");
		
		Panel_InGame.SetActive(true);
		Panel_LevelPassed.SetActive(false);
		Panel_LevelFailed.SetActive(false);
		Panel_Paused.SetActive(false);
		
		SoldiersKilled = 0;
		VehiclesDestroyed = 0;
		HeliDestroyed = 0;
	}
	
	// Use this for initialization
	void Start () 
	{
		ShowAds=true;

		if (GoogleAnalytics.instance)
		{
			GoogleAnalytics.instance.LogScreen("Main Menu");
		}

		Debug.Log("Number of Aid Kits: "+PlayerPrefs.GetInt("NumberOfAids"));

		// PlayerPrefs.GetInt returns 0 for a missing key, so a fresh install shows 0.
		GoText_Aid.GetComponent<Text>().text = PlayerPrefs.GetInt("NumberOfAids").ToString();
		GoText_Armor.GetComponent<Text>().text = PlayerPrefs.GetInt("NumberOfArmorStrength").ToString();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Recounted every frame, so enemies destroyed by any script are picked up without extra
		// bookkeeping.
		CurrentNumberOfEnemies = GameObject.FindGameObjectsWithTag("Enemy").Length;

		//check if game is over or not 
		if (SpawningComplete == true && CurrentNumberOfEnemies == 0)
		{
			Panel_InGame.SetActive(false);
			Panel_LevelPassed.SetActive(true);
			Panel_LevelFailed.SetActive(false);
			Panel_Paused.SetActive(false);
			
			Player.SetActive(false);

			// Update still runs at timeScale 0, so this whole branch repeats every frame until the
			// scene changes.
			Time.timeScale = 0f;
			
			Text_SoldiersKilled.text = SoldiersKilled+" x 02 = "+(SoldiersKilled*2);

			// Pads single digits with a zero, e.g. 3 vehicles shows "03 x 05 = 15"; 10 or more are
			// shown as is.
			if (VehiclesDestroyed < 10)
			{
				Text_VehiclesDestroyed.text = "0"+VehiclesDestroyed+" x 05 = "+(VehiclesDestroyed*5);
			}
			else
			{
				Text_VehiclesDestroyed.text = VehiclesDestroyed+" x 05 = "+(VehiclesDestroyed*5);
			}
			if (HeliDestroyed<10)
			{
				Text_HeliDestroyed.text = "0"+HeliDestroyed+" x 10 = "+(HeliDestroyed*10);
			}
			else
			{
				Text_HeliDestroyed.text = HeliDestroyed+" x 10 = "+(HeliDestroyed*10);
			}
			
			int totalKilled = SoldiersKilled + VehiclesDestroyed + HeliDestroyed;	//calculate total enemies killed
			// Soldiers pay 2, vehicles 5, helis 10: 4 soldiers, 3 vehicles and 1 heli give 8 + 15
			// + 10 = 33.
			int totalCoins = (SoldiersKilled*2) + (VehiclesDestroyed*5) + (HeliDestroyed*10);	//calculate total coins
			
			Text_TotalCoins.text = totalCoins.ToString();
			Debug.Log("Total Enemies Killed: "+(SoldiersKilled*2) + (VehiclesDestroyed*5) + (HeliDestroyed*10));
			
			int currentCoins = PlayerPrefs.GetInt("NumberOfCoins");
			
			// Clearing the flag first means the stored total grows once per level, not once per
			// frame.
			if (IncreaseCoins == true)
			{
				IncreaseCoins = false;

				PlayerPrefs.SetInt("NumberOfCoins", currentCoins+totalCoins);	
			}
		}
		
		//check if game is over or not 
		if (PlayerIsDead == true)
		{
			// Checked after the passed branch, so if both hold in the same frame the failed panel
			// ends up active.
			Panel_InGame.SetActive(false);
			Panel_LevelPassed.SetActive(false);
			Panel_LevelFailed.SetActive(true);
			Panel_Paused.SetActive(false);
			
			Player.SetActive(false);
			
			Time.timeScale = 0f;

		}
		
		// The rocket ammo readout is only refreshed while the player object is active, as pausing
		// and level end deactivate it.
		if (CurrentWeaponIndex == 1 && Player.activeSelf)
		{
			Ammo_Rocket.GetComponentInChildren<Text>().text = GameObject.FindGameObjectWithTag("Player").GetComponentInChildren<WeaponLauncher>().Ammo.ToString();
		}
	}//update ends here
	
	/// <summary>
	/// Dispatches on the button name, in two separate if chains, so a name is tested against both;
	/// unknown names do nothing.
	/// </summary>
	public void FncButtonPress(string buttonName)
	{
		if (buttonName == "Button_Pause")
		{
			Panel_InGame.SetActive(false);
			Panel_LevelPassed.SetActive(false);
			Panel_LevelFailed.SetActive(false);
			Panel_Paused.SetActive(true);
			
			Player.SetActive(false);
			
			Time.timeScale = 0f;
		}
		else if (buttonName == "Button_ChangeWeapon")
		{
			// Flips between index 0 and 1, swapping both the weapon objects and the matching ammo
			// panel.
			if (CurrentWeaponIndex == 0)
			{
				CurrentWeaponIndex = 1;
				WeaponControllerScript.WeaponLists[0].SetActive(false);
				WeaponControllerScript.WeaponLists[1].SetActive(true);
				Ammo_MiniGun.SetActive(false);
				Ammo_Rocket.SetActive(true);
			}
			else
			{
				CurrentWeaponIndex = 0;
				WeaponControllerScript.WeaponLists[0].SetActive(true);
				WeaponControllerScript.WeaponLists[1].SetActive(false);
				Ammo_MiniGun.SetActive(true);
				Ammo_Rocket.SetActive(false);
			}
			WeaponControllerScript.LaunchWeapon(CurrentWeaponIndex);
		}
		
		if (buttonName == "Button_MainMenu")
		{

			ShowInterstitialAds();
			// The ad is requested before the scene change.
			Application.LoadLevel("S1_MainMenu");
		}
		else if (buttonName == "Button_Resume")
		{
			Panel_InGame.SetActive(true);
			Panel_LevelPassed.SetActive(false);
			Panel_LevelFailed.SetActive(false);
			Panel_Paused.SetActive(false);
			
			Player.SetActive(true);
			Time.timeScale = 1f;
		}
		else if (buttonName == "Button_Restart")
		{
			ShowInterstitialAds();
			// Reloads the scene that is currently loaded, restarting the level with the same
			// LevelId.
			Application.LoadLevel(Application.loadedLevel);
		}
		else if (buttonName == "Button_NextLevel")
		{
			ShowInterstitialAds();
			// Chooses the next scene from the current scene name and the LevelId before it is
			// raised by one below.
			if (Application.loadedLevelName == "S3_Lvl1_ArmyBase")
			{
				
				// E.g. in the army base with LevelId 2 the same scene loads again; with LevelId 3
				// the terrain scene loads, and LevelId becomes 4.
				if (Gc_LevelController.LevelId < 3)
				{
					Application.LoadLevel("S3_Lvl1_ArmyBase");
				}
				
				if (Gc_LevelController.LevelId >= 3)
				{
					Application.LoadLevel("S4_Lvl1_Terrain");
				}
			}

			if (Application.loadedLevelName == "S4_Lvl1_Terrain")
			{
				if (Gc_LevelController.LevelId < 6)
				{
					Application.LoadLevel("S4_Lvl1_Terrain");
				}
				
				if (Gc_LevelController.LevelId >= 6)
				{
					Application.LoadLevel("S5_Lvl1_CityDestroyed");
				}
			}
			
			if (Application.loadedLevelName == "S5_Lvl1_CityDestroyed")
			{
				if (Gc_LevelController.LevelId < 10)
				{
					Application.LoadLevel("S5_Lvl1_CityDestroyed");
				}
				
				if (Gc_LevelController.LevelId >= 10)
				{
					// After level 10 the chain returns to the army base scene.
					Application.LoadLevel("S3_Lvl1_ArmyBase");
				}
			}
			
			Gc_LevelController.LevelId = Gc_LevelController.LevelId + 1;
		}
	}
	
	/// <summary>
	/// Called with a type name; any name other than the three below is ignored and scores nothing.
	/// </summary>
	public void FncEnemyKilled(string enemyType)
	{
		if (enemyType == "Soldiers")
		{
			SoldiersKilled++;
		}
		else if (enemyType == "Vehicles")
		{
			VehiclesDestroyed++;
		}
		else if (enemyType == "Heli")
		{
			HeliDestroyed++;
		}
	}
	
	/// <summary>
	/// Spends one stored air strike and updates its counter before killing; with none left nothing
	/// happens.
	/// </summary>
	public void FncKillEnemies()
	{
		if (PlayerPrefs.GetInt("NumberOfAirStrikes")>0)
		{
			int totalAirStrike = PlayerPrefs.GetInt("NumberOfAirStrikes");
			PlayerPrefs.SetInt("NumberOfAirStrikes", totalAirStrike-1);
			GoText_AirStrike.GetComponent<Text>().text = PlayerPrefs.GetInt("NumberOfAirStrikes").ToString();
			Enemies = GameObject.FindGameObjectsWithTag("Enemy");
			for (int enemyIndex=0; enemyIndex <= Enemies.Length-1; enemyIndex++)
			{
				// Enemies are recognised by their spawned clone names, so renamed prefabs would be
				// skipped.
				if (Enemies[enemyIndex].name == "Marine_Troop_gun(Clone)" && KillingPossibleSoldier == true)
				{	
					Enemies[enemyIndex].GetComponent<EnemySoldierAnimation>().KillEnemy();
					Enemies[enemyIndex].GetComponent<EnemySoldierMovement>().KillEnemy();
					StartCoroutine(WaitForNextKillSoldier());
				}
				if (Enemies[enemyIndex].name == "Marine_Troop_rifle(Clone)" && KillingPossibleSoldier == true)
				{
					Enemies[enemyIndex].GetComponent<EnemySoldierAnimation>().KillEnemy();
					Enemies[enemyIndex].GetComponent<EnemySoldierMovement>().KillEnemy();
					StartCoroutine(WaitForNextKillSoldier());
				}
				// Started once for each enemy in the array, so several vehicle passes run after
				// the same delay.
				StartCoroutine(DestroyVehiclesNow());
			}
			
		}
	}
	
	/// <summary>
	/// After 0.3 seconds it rescans the scene and destroys armoured vehicles and helicopters,
	/// replacing the shared Enemies array.
	/// </summary>
	IEnumerator DestroyVehiclesNow()
	{
		yield return new WaitForSeconds(0.3f);
		Enemies = GameObject.FindGameObjectsWithTag("Enemy");
		for (int enemyIndex=0; enemyIndex <= Enemies.Length-1; enemyIndex++)
		{
			if (Enemies[enemyIndex].name == "EnemyArmoredVehicle(Clone)" && KillingPossibleVehicle == true)
			{	
				Debug.Log("Vehicle Should Destroy");
				Enemies[enemyIndex].GetComponent<EnemyVehicleMovement>().KillEnemy();
				Enemies[enemyIndex].GetComponentInChildren<EnemyVehicleDestruction>().FncDestroyVehicle();
				StartCoroutine(WaitForNextKillVehicle());
			}
			if (Enemies[enemyIndex].name == "EnemyHeli_Legacy(Clone)" && KillingPossibleVehicle == true)
			{	
				Enemies[enemyIndex].GetComponent<EnemyHeliMovement>().KillEnemy();
				Enemies[enemyIndex].GetComponentInChildren<EnemyVehicleDestruction>().FncDestroyVehicle();
				StartCoroutine(WaitForNextKillVehicle());
			}
		}
	}
	
	/// <summary>
	/// After 0.1 seconds it walks the shared Enemies array again, which by then may hold a later
	/// scan, and repeats the soldier kills.
	/// </summary>
	IEnumerator WaitForNextKillSoldier()
	{
		yield return new WaitForSeconds(0.1f);
		
		KillingPossibleSoldier = true;
		
		foreach (GameObject enemy in Enemies)
		{
			if (enemy.name == "Marine_Troop_gun(Clone)" && KillingPossibleSoldier == true)
			{	
				enemy.GetComponent<EnemySoldierAnimation>().KillEnemy();
				enemy.GetComponent<EnemySoldierMovement>().KillEnemy();
			}
			if (enemy.name == "Marine_Troop_rifle(Clone)" && KillingPossibleSoldier == true)
			{	
				enemy.GetComponent<EnemySoldierAnimation>().KillEnemy();
				enemy.GetComponent<EnemySoldierMovement>().KillEnemy();
			}
		}
	}
	
	/// <summary>
	/// Same as the soldier pass but for vehicles and helicopters, waiting 0.3 seconds and then
	/// using the shared Enemies array.
	/// </summary>
	IEnumerator WaitForNextKillVehicle()
	{
		yield return new WaitForSeconds(0.3f);
		
		KillingPossibleVehicle = true;
		
		foreach (GameObject enemy in Enemies)
		{
			if (enemy.name == "EnemyArmoredVehicle(Clone)" && KillingPossibleVehicle == true)
			{	
				Debug.Log("Destroy Vehicle IEnumerator");
				enemy.GetComponent<EnemyVehicleMovement>().KillEnemy();
				enemy.GetComponentInChildren<EnemyVehicleDestruction>().FncDestroyVehicle();
			}
			
			if (enemy.name == "EnemyHeli_Legacy(Clone)" && KillingPossibleVehicle == true)
			{	
				enemy.GetComponent<EnemyHeliMovement>().KillEnemy();
				enemy.GetComponentInChildren<EnemyVehicleDestruction>().FncDestroyVehicle();
			}
		}
	}
	
}//Gc_GuiController Class ends here
