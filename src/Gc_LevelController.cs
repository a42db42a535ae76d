using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sets which level is played in each scene and configures the Spawner's waves and units for it.
/// </summary>
public class Gc_LevelController : MonoBehaviour {
	
	public static int WaveId = 1;
	/// <summary>
	/// Static fields survive scene loads, so LevelId carries progress between scenes within one
	/// run.
	/// </summary>
	public static int LevelId = 1;
	public static int Scene1StartLevel = 1;
	public static int Scene2StartLevel = 4;
	public static int Scene3StartLevel = 7;
	
	//private variables
	private GameObject GameController;
	private GameObject Player;
	private GameObject Enemy;
	private GameObject[] Enemies;
	private AudioSource [] PlayerAudios;
	private AudioSource [] EnemyAudios;
	private Spawner SpawnerScript;
	
	//public variables
	public int TotalSoldiersGun = 9, TotalSoldiersRifle = 3, TotalVehicles = 2, TotalHeli = 2;
	
	void Awake ()
	{
		Debug.Log("Level Number is: "+LevelId);
		//Assign the SpawnerScript GameObject to SpawnerScript Variable
		SpawnerScript = GameObject.Find("Spawner").GetComponent<Spawner>();
		
		if (Application.loadedLevelName == "S3_Lvl1_ArmyBase")
		{
			// Reaching level 3 sets the Scene1LevelId flag that Terrain checks.
			if (LevelId >= 3)
			{
				PlayerPrefs.SetInt("Scene1LevelId", 1);		
			}
			
			//check to see if scene 1 is completed or not
			//if it is complete then only allow the player to access it.
			
			if (PlayerPrefs.GetInt("Scene1LevelId")>=1 && LevelId>=Scene2StartLevel)
			{
				LevelId = Scene1StartLevel;
			}
			
		}
		//check what the current scene is
		if (Application.loadedLevelName == "S4_Lvl1_Terrain")
		{
			//check to see if scene 1 is completed or not
			//if it is complete then only allow the player to access it.
			if (PlayerPrefs.GetInt("Scene1LevelId")>=1 && LevelId<Scene2StartLevel)
			{
				LevelId = Scene2StartLevel;
			}
			
			if (LevelId >= 6)
			{
				PlayerPrefs.SetInt("Scene2LevelId", 1);		
			}
		}
		
		//check what the current scene is
		if (Application.loadedLevelName == "S5_Lvl1_CityDestroyed")
		{
			//check to see if scene 2 is completed or not
			//if it is complete then only allow the player to access it.
			if (PlayerPrefs.GetInt("Scene2LevelId")>=1 && LevelId<Scene3StartLevel)
			{
				LevelId = Scene3StartLevel;
			}
		}
	}
	
	// Use this for initialization
	void Start () 
	{
		// This runs in Start so the Spawner gets the LevelId already corrected in Awake.
		SpawnerScript.LevelNumber = LevelId;
		FncCheckLevelId();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// GetKey is true on every frame the key is held, so the load is requested repeatedly.
		if (Input.GetKey(KeyCode.Escape))
		{
			Application.LoadLevel("S2_SelectLevel");
		}
	}
	
	public void FncCheckLevelId()
	{
		// An id outside 1 to 10 leaves the Spawner's waves and units as they were.
		switch (LevelId)
		{
			case 1:
				Debug.Log("Level_1");
				SpawnerScript.totalWaves = 1;
				SpawnerScript.totalUnits = 3;
				break;
			case 2:
				Debug.Log("Level_2");
				SpawnerScript.totalWaves = 2;
				SpawnerScript.totalUnits = 4;
				break;
			case 3:
				Debug.Log("Level_3");
				SpawnerScript.totalWaves = 3;
				SpawnerScript.totalUnits = 6;
				break;
			case 4:
				Debug.Log("Level_4");
				SpawnerScript.totalWaves = 1;
				SpawnerScript.totalUnits = 7;
				break;
			case 5:
				Debug.Log("Level_5");
				SpawnerScript.totalWaves = 2;
				SpawnerScript.totalUnits = 7;
				break;
			case 6:
				Debug.Log("Level_6");
				SpawnerScript.totalWaves = 3;
				SpawnerScript.totalUnits = 8;
				break;
			case 7:
				Debug.Log("Level_7");
				SpawnerScript.totalWaves = 1;
				SpawnerScript.totalUnits = 9;
				break;
			case 8:
				Debug.Log("Level_8");
				SpawnerScript.totalWaves = 2;
				SpawnerScript.totalUnits = 9;
				break;
			case 9:
				Debug.Log("Level_9");
				SpawnerScript.totalWaves = 3;
				SpawnerScript.totalUnits = 10;
				break;
			case 10:
				Debug.Log("Level_10");
				SpawnerScript.totalWaves = 4;
				SpawnerScript.totalUnits = 12;
				break;
		}
	}
}
