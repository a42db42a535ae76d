using UnityEngine;

//what the soldiers, the vehicles and the helicopters share: a kill counted once, under the kind's name
public abstract class EnemyMovement : MonoBehaviour {

	private bool IsDead = false;

	protected abstract string EnemyType { get; }

	public void KillEnemy ()
	{
		if (IsDead == false)
		{
			IsDead = true;
			GameObject.FindGameObjectWithTag("GameController").GetComponent<Gc_GuiController>().FncEnemyKilled(EnemyType);
			Destroy(gameObject, 1f);		//the body goes a moment later
		}
	}
}
