using UnityEngine;
using System.Collections.Generic;

public class Spawner : MonoBehaviour {

	//public variables
	public int LevelNumber;						//the level being played, set by Gc_LevelController
	public int totalWaves, totalUnits;			//the level's number of waves, and of units in a wave
	public GameObject[] EnemyPrefabs;			//the enemies, sent in turn

	//private variables
	private int WavesSent = 0;
	private List<GameObject> Wave = new List<GameObject>();		//the units of the last wave sent

	// Update is called once per frame, the first after every Start
	void Update ()
	{
		// Destroyed units test false, so only units still in play keep the wave going.
		Wave.RemoveAll(unit => !unit);

		//the next wave comes when the last one is all gone
		if (Wave.Count > 0)
		{
			return;
		}
		if (WavesSent == totalWaves)
		{
			GameObject.FindGameObjectWithTag("GameController").GetComponent<Gc_GuiController>().SpawningComplete = true;
			return;
		}
		for (int unitId = 0; unitId < totalUnits; unitId++)
		{
			// Prefabs come in turn: 3 prefabs give units 0 to 5 the prefabs 0, 1, 2, 0, 1, 2.
			Wave.Add(Instantiate(EnemyPrefabs[unitId % EnemyPrefabs.Length]));
			Wave[unitId].SetActive(true);		//the prefabs are kept hidden, their copies take part
		}
		WavesSent++;
	}
}
