/*
 * Plays the "Death" state on the same object's Animator when KillEnemy is called.
 */
using UnityEngine;

public class EnemySoldierAnimation : MonoBehaviour {

	public void KillEnemy ()
	{
		GetComponent<Animator>().Play("Death");
	}
}
