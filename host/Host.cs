// The host example: does Unity's part for the game. It builds each scene's objects in code,
// runs the frames, clicks the buttons that the player types and shows the screen.
using System;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Host {

	static void Main ()
	{
		Application.quitting += () => Environment.Exit(0);
		Open();
		for (string line = Console.ReadLine(); line != null; line = Console.ReadLine())
		{
			Type(line);
		}
	}

	//registers the scenes in build order and opens the first
	public static void Open ()
	{
		Application.BuildSettings = new (string, Action)[] { ("S1_MainMenu", MainMenu), ("S2_SelectLevel", SelectLevel), ("S2b_Accessories", () => { }),
			("S3_Lvl1_ArmyBase", Level), ("S4_Lvl1_Terrain", Level), ("S5_Lvl1_CityDestroyed", Level) };
		Application.LoadLevel(0);
		Type("wait 0");
	}

	//a button's word clicks it, Escape holds that key down for a frame, wait N lets N seconds pass; then a few frames run and the screen shows
	public static void Type (string line)
	{
		int frames = 2;
		if (line == "Escape")
		{
			Input.HeldKey = KeyCode.Escape;
		}
		else if (line.StartsWith("wait "))
		{
			frames += (int)(int.Parse(line.Substring(5)) / Time.unscaledDeltaTime);
		}
		else
		{
			GameObject obj = GameObject.Find(line);
			Button button = obj ? obj.GetComponent<Button>() : null;
			if (button && button.enabled)
			{
				button.onClick();
			}
			else
			{
				Console.WriteLine("There is no " + line + " button on the screen");
			}
		}
		for (int frame = 0; frame < frames; frame++)
		{
			Application.RunFrame();
			Input.HeldKey = KeyCode.None;
		}
		Console.Write(Screen());
	}

	//the scene's name, then each active object with its text, a disabled button marked, a bar's fill
	public static string Screen ()
	{
		StringBuilder screen = new StringBuilder("== " + Application.loadedLevelName + " ==\n");
		foreach (GameObject obj in UnityEngine.Object.FindObjectsOfType<GameObject>())
		{
			Text text = obj.GetComponent<Text>();
			Button button = obj.GetComponent<Button>();
			Image image = obj.GetComponent<Image>();
			screen.Append(obj.name + (text ? ": " + text.text : "") + (button && !button.enabled ? " (disabled)" : "") + (image && image.fillAmount < 1f ? " fill " + image.fillAmount : "") + "\n");
		}
		return screen.ToString();
	}

	static GameObject Make (string name, GameObject parent = null, string tag = "Untagged")
	{
		GameObject obj = new GameObject(name);
		obj.tag = tag;
		if (parent)
		{
			obj.transform.parent = parent.transform;
		}
		return obj;
	}

	static Text Label (string name, GameObject parent) => Make(name, parent).AddComponent<Text>();

	//buttons that call press with their own word, as their onClick would; gives the last
	static GameObject Buttons (GameObject parent, Action<string> press, params string[] words)
	{
		GameObject button = null;
		foreach (string word in words)
		{
			button = Make(word, parent);
			button.AddComponent<Image>();
			button.AddComponent<Button>().onClick = () => press(word);
		}
		return button;
	}

	//what every scene holds: the ads, the analytics and the GameController with the scene's script
	static T Scene<T> () where T : MonoBehaviour, new()
	{
		Make("Ads", null, "AdsGameObject").AddComponent<Ads>();
		Make("GoogleAnalytics").AddComponent<GoogleAnalytics>();
		return Make("GameController", null, "GameController").AddComponent<T>();
	}

	static void MainMenu ()
	{
		Gc_MainMenu menu = Scene<Gc_MainMenu>();
		menu.gameObject.AddComponent<AudioSource>();
		Action<string> press = menu.FncButtonPress;
		menu.Panel_MainMenu = Make("Panel_MainMenu");
		Buttons(menu.Panel_MainMenu, press, "StartGame", "MoreGames", "RateUs", "CityCrimeRide", "LionHunting", "HighwaySpeedster");
		menu.BtnSoundOn = Buttons(menu.Panel_MainMenu, press, "SoundOn");
		menu.BtnSoundOff = Buttons(menu.Panel_MainMenu, press, "SoundOff");
		menu.BtnMusicOn = Buttons(menu.Panel_MainMenu, press, "MusicOn");
		menu.BtnMusicOff = Buttons(menu.Panel_MainMenu, press, "MusicOff");
		menu.BtnSoundOff.SetActive(false);
		menu.BtnMusicOff.SetActive(false);
		menu.Panel_Quit = Make("Panel_Quit");
		Buttons(menu.Panel_Quit, press, "Yes", "No");
		menu.Panel_Quit.SetActive(false);
	}

	static void SelectLevel ()
	{
		Gc_SelectLevel select = Scene<Gc_SelectLevel>();
		select.gameObject.AddComponent<AudioSource>();
		Make("Image_LoadBar").AddComponent<Image>();
		select.Button_Level1 = LevelButton(1, select.FncButtonPress, out select.Image_BgMask1, out select.Button1Text, out select.Panel_Level1_Description);
		select.Button_Level2 = LevelButton(2, select.FncButtonPress, out select.Image_BgMask2, out select.Button2Text, out select.Panel_Level2_Description);
		select.Button_Level3 = LevelButton(3, select.FncButtonPress, out select.Image_BgMask3, out select.Button3Text, out select.Panel_Level3_Description);
		Buttons(null, select.FncButtonPress, "Start", "Upgrade", "MainMenu");
	}

	//a scene's button with its child Image and lock text, its mask and the description panel it shows
	static Button LevelButton (int scene, Action<string> press, out GameObject mask, out GameObject lockText, out GameObject description)
	{
		mask = Make("Image_BgMask" + scene);
		description = Make("Panel_Level" + scene + "_Description");
		description.SetActive(false);
		GameObject button = Buttons(null, press, "Scene" + scene);
		Make("Image", button).AddComponent<Image>();
		Text lockLabel = Label("Button" + scene + "Text", button);
		lockLabel.text = "Locked";
		lockText = lockLabel.gameObject;
		lockText.SetActive(false);
		return button.GetComponent<Button>();
	}

	//the layout the three level scenes share
	static void Level ()
	{
		Gc_GuiController gui = Scene<Gc_GuiController>();
		gui.gameObject.AddComponent<Gc_LevelController>();
		Action<string> press = gui.FncButtonPress;
		GameObject player = Make("Player", null, "Player");
		WeaponController weapons = player.AddComponent<WeaponController>();
		weapons.WeaponLists = new[] { Make("MiniGun", player), Make("RocketLauncher", player) };
		weapons.WeaponLists[1].AddComponent<WeaponLauncher>();
		weapons.WeaponLists[1].SetActive(false);

		gui.Panel_InGame = Make("Panel_InGame");
		Label("Text_Aid", gui.Panel_InGame);
		Label("Text_Armor", gui.Panel_InGame);
		Label("Text_AirStrike", gui.Panel_InGame);
		Buttons(gui.Panel_InGame, press, "Button_Pause", "Button_ChangeWeapon");
		Buttons(gui.Panel_InGame, word => gui.FncKillEnemies(), "Button_AirStrike");
		gui.Ammo_MiniGun = Make("Ammo_MiniGun", gui.Panel_InGame);
		gui.Ammo_Rocket = Make("Ammo_Rocket", gui.Panel_InGame);
		Label("Text_Rockets", gui.Ammo_Rocket);
		gui.Ammo_Rocket.SetActive(false);

		gui.Panel_Paused = Make("Panel_Paused");
		Buttons(gui.Panel_Paused, press, "Button_Resume", "Button_Restart", "Button_MainMenu");
		gui.Panel_LevelFailed = Make("Panel_LevelFailed");
		Buttons(gui.Panel_LevelFailed, press, "Button_Restart", "Button_MainMenu");
		gui.Panel_LevelPassed = Make("Panel_LevelPassed");
		gui.Text_SoldiersKilled = Label("Text_SoldiersKilled", gui.Panel_LevelPassed);
		gui.Text_VehiclesDestroyed = Label("Text_VehiclesDestroyed", gui.Panel_LevelPassed);
		gui.Text_HeliDestroyed = Label("Text_HeliDestroyed", gui.Panel_LevelPassed);
		gui.Text_TotalCoins = Label("Text_TotalCoins", gui.Panel_LevelPassed);
		Buttons(gui.Panel_LevelPassed, press, "Button_NextLevel", "Button_Restart", "Button_MainMenu");

		GameObject spawner = Make("Spawner");
		spawner.AddComponent<Spawner>().EnemyPrefabs = new[] { Enemy<EnemyVehicleMovement>("EnemyArmoredVehicle", spawner), Enemy<EnemyHeliMovement>("EnemyHeli_Legacy", spawner),
			Enemy<EnemySoldierMovement>("Marine_Troop_gun", spawner), Enemy<EnemySoldierMovement>("Marine_Troop_rifle", spawner) };
	}

	//an enemy prefab, kept hidden under the Spawner: a soldier has its animation, a vehicle its destruction on a child
	static GameObject Enemy<T> (string name, GameObject spawner) where T : EnemyMovement, new()
	{
		GameObject enemy = Make(name, spawner, "Enemy");
		enemy.AddComponent<T>();
		if (typeof(T) == typeof(EnemySoldierMovement))
		{
			enemy.AddComponent<Animator>();
			enemy.AddComponent<EnemySoldierAnimation>();
		}
		else
		{
			Make("Hull", enemy).AddComponent<EnemyVehicleDestruction>();
		}
		enemy.SetActive(false);
		return enemy;
	}
}
