/*
 * Drives the game through Host as a player would, by typing button words, Escape and waits. Each
 * test then checks the scene loaded, which objects are shown, their texts, the saved PlayerPrefs
 * and the console lines counted from Output. xUnit builds a new instance for each test, so the
 * constructor runs before every test: it clears the saved file, resets the static level and time
 * scale, captures the console and reopens the main menu. A typed line runs two frames of 0.125 s,
 * and wait N adds N / 0.125 more, so wait 1 is ten frames.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

//the engine's state is static: the tests of this one class run in turn, each from a new game
public class GameTests {

	private readonly StringWriter Output = new StringWriter();

	public GameTests ()
	{
		// The stub keeps PlayerPrefs in this file from run to run; with it gone, every GetInt
		// gives 0 until a test sets a value, and File.Delete does nothing when the file is
		// missing.
		File.Delete("PlayerPrefs.txt");
		Gc_LevelController.LevelId = 1;
		// The pause and failure tests leave it at 0, which would freeze game time and every
		// delayed Destroy in the next test.
		Time.timeScale = 1f;
		Console.SetOut(Output);
		// Debug.Log writes to standard error; dropping it leaves only Console.Write lines in
		// Output, and a test may swap in its own writer.
		Console.SetError(TextWriter.Null);
		// Loads scene 0 over its two frames: the first ends by building the menu and sending
		// Awake, and the second sends Start, so the first click finds a ready menu.
		Host.Open();
	}

	static void Play (params string[] lines)
	{
		foreach (string line in lines)
		{
			Host.Type(line);
		}
	}

	//from the main menu into a scene, as a player would; LevelId is what an earlier level left
	static void OpenLevel (int levelId, string scene = "Scene1")
	{
		Host.Open();
		Gc_LevelController.LevelId = levelId;
		Play("StartGame", scene, "Start", "wait 1");
	}

	/// <summary>
	/// Find sees only objects active in the hierarchy, so a hidden panel, a child of a hidden
	/// parent and a destroyed object all give false.
	/// </summary>
	static bool Shown (string name) => GameObject.Find(name);

	static string TextOf (string name) => GameObject.Find(name).GetComponent<Text>().text;

	static T OnController<T> () where T : Component => GameObject.FindGameObjectWithTag("GameController").GetComponent<T>();

	/// <summary>
	/// Splitting on the phrase gives one more part than it has matches: "x ad x ad" splits into
	/// three parts, so 2.
	/// </summary>
	int Count (string said) => Output.ToString().Split(said).Length - 1;

	[Fact]
	public void StartGameAsksForAnAdThenOpensSelectLevel ()
	{
		Play("StartGame");
		Assert.Equal(1, Count("ad is asked for in S1_MainMenu"));
		Assert.Equal("S2_SelectLevel", Application.loadedLevelName);
	}

	[Fact]
	public void SoundButtonsSaveTheSettingAndSwap ()
	{
		Play("SoundOn");
		// 0 is also what a key that was never saved gives, so only the second half, which expects
		// 1, shows that the value is written.
		Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
		Assert.True(Shown("SoundOff") && !Shown("SoundOn"));
		Play("SoundOff");
		Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
		Assert.True(Shown("SoundOn") && !Shown("SoundOff"));
	}

	[Fact]
	public void MusicButtonsSaveTheSettingSwapAndTurnTheMusic ()
	{
		Play("MusicOn");
		Assert.Equal(0, PlayerPrefs.GetInt("Music"));
		Assert.True(Shown("MusicOff") && !Shown("MusicOn"));
		Assert.False(OnController<AudioSource>().enabled);
		Play("MusicOff");
		Assert.Equal(1, PlayerPrefs.GetInt("Music"));
		Assert.True(Shown("MusicOn") && !Shown("MusicOff"));
		Assert.True(OnController<AudioSource>().enabled);
	}

	[Fact]
	public void StoreButtonsOpenTheirPages ()
	{
		Play("MoreGames", "RateUs", "CityCrimeRide", "LionHunting", "HighwaySpeedster");
		foreach (string page in new[] { "developer?id=zaldenex", "covert.lone.defender", "city.crime.ride", "lion.hunting", "highway.speedster" })
		{
			Assert.Equal(1, Count(page));
		}
	}

	[Fact]
	public void EscapeAsksToQuitNoComesBackYesQuits ()
	{
		// Escape is held for the first of the click's two frames only, because Type clears it
		// after each frame.
		Play("Escape");
		Assert.True(Shown("Panel_Quit") && !Shown("Panel_MainMenu"));
		Play("No");
		Assert.True(Shown("Panel_MainMenu") && !Shown("Panel_Quit"));
		// Tests call Host.Open, never Host.Main, so the Environment.Exit handler that Main adds to
		// quitting is not attached and the run goes on after Yes.
		Assert.Equal(0, Count("The game quits"));
		Play("Escape", "Yes");
		Assert.Equal(1, Count("The game quits"));
	}

	[Fact]
	public void SelectLevelLocksTheScenesNotReachedAndFollowsTheMusic ()
	{
		PlayerPrefs.SetInt("Scene1LevelId", 1);
		Play("MusicOn", "StartGame");
		Assert.False(OnController<AudioSource>().enabled);
		Button scene2 = GameObject.Find("Scene2").GetComponent<Button>(), scene3 = GameObject.Find("Scene3").GetComponent<Button>();
		Assert.True(scene2.enabled && !Shown("Button2Text"));
		Assert.False(scene3.enabled);
		Assert.True(Shown("Button3Text"));
		Assert.Equal(new Color32(50, 50, 50, 255), scene3.GetComponent<Image>().color);
		// Type clicks only enabled buttons, so the locked Scene3 prints its "There is no" line and
		// its description stays hidden.
		Play("Scene3");
		Assert.False(Shown("Panel_Level3_Description"));
		Assert.Equal(1, Count("There is no Scene3 button"));
	}

	[Fact]
	public void StartLoadsTheSceneDescribedWhileTheBarFills ()
	{
		PlayerPrefs.SetInt("Scene1LevelId", 1);
		Play("StartGame", "Scene2", "Start");
		Assert.True(Shown("Panel_Level2_Description"));
		Assert.InRange(GameObject.Find("Image_LoadBar").GetComponent<Image>().fillAmount, 0.1f, 0.9f);
		Play("wait 1");
		Assert.Equal("S4_Lvl1_Terrain", Application.loadedLevelName);
	}

	[Fact]
	public void StartWithNoDescriptionShownDoesNothing ()
	{
		Play("StartGame", "Start", "wait 1");
		Assert.Equal("S2_SelectLevel", Application.loadedLevelName);
	}

	[Fact]
	public void SelectLevelOpensTheShopAndTheMainMenu ()
	{
		Play("StartGame", "MainMenu");
		Assert.Equal("S1_MainMenu", Application.loadedLevelName);
		Play("StartGame", "Escape");
		Assert.Equal("S1_MainMenu", Application.loadedLevelName);
		Play("StartGame", "Upgrade");
		Assert.Equal("S2b_Accessories", Application.loadedLevelName);
	}

	[Fact]
	public void ALevelSavesProgressAndSendsItsWaves ()
	{
		OpenLevel(3);
		Assert.Equal(1, PlayerPrefs.GetInt("Scene1LevelId"));
		Spawner spawner = GameObject.Find("Spawner").GetComponent<Spawner>();
		Assert.Equal((3, 3, 6), (spawner.LevelNumber, spawner.totalWaves, spawner.totalUnits));
		// The prefabs under the Spawner are inactive and Find skips them, so the 6 are the clones
		// of the first wave, one per unit.
		Assert.Equal(6, GameObject.FindGameObjectsWithTag("Enemy").Length);
	}

	[Fact]
	public void EachSceneSetsLevelIdIntoItsOwnLevels ()
	{
		PlayerPrefs.SetInt("Scene1LevelId", 1);
		PlayerPrefs.SetInt("Scene2LevelId", 1);
		// Each row gives the scene clicked, the LevelId left before it, the LevelId the level
		// should open at and that level's units in a wave; the prefs set above unlock Scene2 and
		// Scene3.
		foreach (var (scene, levelId, opened, units) in new[] { ("Scene1", 5, 1, 3), ("Scene2", 2, 4, 7), ("Scene3", 3, 7, 9), ("Scene3", 10, 10, 12) })
		{
			OpenLevel(levelId, scene);
			Assert.Equal(opened, Gc_LevelController.LevelId);
			Assert.Equal(units, GameObject.Find("Spawner").GetComponent<Spawner>().totalUnits);
		}
	}

	[Fact]
	public void EscapeInALevelOpensSelectLevel ()
	{
		OpenLevel(1);
		Play("Escape");
		Assert.Equal("S2_SelectLevel", Application.loadedLevelName);
	}

	[Fact]
	public void TheHudShowsTheSavedAidsAndArmor ()
	{
		PlayerPrefs.SetInt("NumberOfAids", 2);
		PlayerPrefs.SetInt("NumberOfArmorStrength", 5);
		OpenLevel(1);
		Assert.Equal(("2", "5"), (TextOf("Text_Aid"), TextOf("Text_Armor")));
	}

	[Fact]
	public void PauseStopsTheGameAndResumeGoesOn ()
	{
		OpenLevel(1);
		StringWriter log = new StringWriter();
		// Send logs an exception thrown in Update as "Type.Update: message" on standard error, so
		// this log shows whether Gc_GuiController.Update failed.
		Console.SetError(log);
		Play("Button_ChangeWeapon", "Button_Pause");
		// At timeScale 0, Time.time gains 0.125 × 0 each frame, so game time stands still.
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Shown("Panel_Paused") && !Shown("Player"));
		Assert.DoesNotContain("Gc_GuiController.Update", log.ToString());		//the rockets are not looked for on the hidden player
		Play("Button_Resume");
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Shown("Player") && Shown("Panel_InGame") && !Shown("Panel_Paused"));
	}

	[Fact]
	public void ChangeWeaponSwapsTheWeaponsAndTheirAmmo ()
	{
		OpenLevel(1);
		Play("Button_ChangeWeapon");
		Assert.True(Shown("RocketLauncher") && !Shown("MiniGun") && !Shown("Ammo_MiniGun"));
		Assert.Equal("10", TextOf("Text_Rockets"));
		Play("Button_ChangeWeapon");
		Assert.True(Shown("MiniGun") && Shown("Ammo_MiniGun") && !Shown("RocketLauncher") && !Shown("Ammo_Rocket"));
	}

	//level 1's field is a vehicle, a helicopter and, last, its only soldier
	[Fact]
	public void AnAirStrikeKillsTheSoldiersThenTheVehicles ()
	{
		PlayerPrefs.SetInt("NumberOfAirStrikes", 2);
		OpenLevel(1);
		// Level 1 sends 3 units, and Spawner takes the prefabs in turn by unitId % 4: 0 the
		// vehicle, 1 the helicopter, 2 the Marine_Troop_gun soldier.
		Play("Button_AirStrike");
		Assert.Equal("1", TextOf("Text_AirStrike"));
		Assert.Equal(1, PlayerPrefs.GetInt("NumberOfAirStrikes"));
		// Two frames after the strike, the units are still there; wait 1 gives ten frames, 1.25 s
		// of game time, past the 1 s delay of KillEnemy's Destroy.
		Assert.True(Shown("EnemyArmoredVehicle(Clone)") && Shown("EnemyHeli_Legacy(Clone)"));
		Play("wait 1");
		Assert.Empty(GameObject.FindGameObjectsWithTag("Enemy"));
	}

	[Fact]
	public void AnAirStrikeWithNoneLeftDoesNothing ()
	{
		OpenLevel(1);
		Play("Button_AirStrike", "wait 3");
		Assert.Equal(3, GameObject.FindGameObjectsWithTag("Enemy").Length);
		Assert.Null(TextOf("Text_AirStrike"));
	}

	//the air strike calls each kill again: each enemy still counts once
	[Fact]
	public void ThePassedLevelTalliesEachKillOnceAndAddsTheCoinsOnce ()
	{
		PlayerPrefs.SetInt("NumberOfAirStrikes", 2);
		PlayerPrefs.SetInt("NumberOfCoins", 3);
		OpenLevel(1);
		OnController<Gc_GuiController>().SpawningComplete = true;		//the last wave is out and alive: the level goes on
		Play("wait 0");
		Assert.False(Shown("Panel_LevelPassed"));
		OpenLevel(2);
		Play("Button_AirStrike", "wait 3");
		Assert.False(Shown("Panel_LevelPassed"));
		Assert.Equal(4, GameObject.FindGameObjectsWithTag("Enemy").Length);
		Play("Button_AirStrike", "wait 3");
		Assert.True(Shown("Panel_LevelPassed") && !Shown("Panel_InGame"));
		// Two waves of 4, taken by unitId % 4, give 4 soldiers, 2 vehicles and 2 helicopters: 8 +
		// 10 + 20 = 38 coins, which are added once to the 3 saved to make 41.
		Assert.Equal("4 x 02 = 8", TextOf("Text_SoldiersKilled"));
		Assert.Equal("02 x 05 = 10", TextOf("Text_VehiclesDestroyed"));
		Assert.Equal("02 x 10 = 20", TextOf("Text_HeliDestroyed"));
		Assert.Equal("38", TextOf("Text_TotalCoins"));
		Play("wait 1");
		Assert.Equal(41, PlayerPrefs.GetInt("NumberOfCoins"));
	}

	[Fact]
	public void ADeadPlayerFailsTheLevel ()
	{
		OpenLevel(1);
		OnController<Gc_GuiController>().PlayerIsDead = true;
		Play("wait 0");
		Assert.True(Shown("Panel_LevelFailed") && !Shown("Panel_InGame"));
		Assert.Equal(0f, Time.timeScale);
	}

	[Fact]
	public void LevelButtonsAskForAnAdThenOpenTheirScene ()
	{
		PlayerPrefs.SetInt("NumberOfAirStrikes", 1);
		OpenLevel(1);
		Play("Button_AirStrike", "wait 3", "Button_NextLevel");
		Assert.Equal(("S3_Lvl1_ArmyBase", 2), (Application.loadedLevelName, GameObject.Find("Spawner").GetComponent<Spawner>().LevelNumber));
		Play("Button_Pause", "Button_Restart");
		Assert.Equal(("S3_Lvl1_ArmyBase", 2), (Application.loadedLevelName, Gc_LevelController.LevelId));
		Play("Button_Pause", "Button_MainMenu");
		Assert.Equal("S1_MainMenu", Application.loadedLevelName);
		// Each of the three clicks asks for an ad while S3_Lvl1_ArmyBase is still loaded, since a
		// load only takes place at the end of a frame.
		Assert.Equal(3, Count("ad is asked for in S3_Lvl1_ArmyBase"));
	}

	[Fact]
	public void NextLevelLeavesEachSceneAtItsLastLevel ()
	{
		PlayerPrefs.SetInt("Scene1LevelId", 1);
		PlayerPrefs.SetInt("Scene2LevelId", 1);
		// Each row gives the scene, the LevelId played, the scene that Next Level should load and
		// the LevelId it should open at; Scene3's level 10 goes back to S3_Lvl1_ArmyBase at 1.
		foreach (var (scene, levelId, next, nextLevelId) in new[] { ("Scene1", 3, "S4_Lvl1_Terrain", 4), ("Scene2", 6, "S5_Lvl1_CityDestroyed", 7), ("Scene3", 10, "S3_Lvl1_ArmyBase", 1) })
		{
			OpenLevel(levelId, scene);
			// Called directly because the passed panel is not up and Type clicks only shown
			// buttons; wait 0 gives the load its frame.
			OnController<Gc_GuiController>().FncButtonPress("Button_NextLevel");
			Play("wait 0");
			Assert.Equal((next, nextLevelId), (Application.loadedLevelName, Gc_LevelController.LevelId));
		}
	}

	[Fact]
	public void PlayingOnFromLevelSixOpensSceneThree ()
	{
		PlayerPrefs.SetInt("Scene1LevelId", 1);
		OpenLevel(6, "Scene2");
		Play("Escape");
		Assert.True(GameObject.Find("Scene3").GetComponent<Button>().enabled);
	}
}
