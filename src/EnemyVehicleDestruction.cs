using UnityEngine;

//sits on a child of the vehicle or the helicopter
public class EnemyVehicleDestruction : MonoBehaviour {

	public void FncDestroyVehicle ()
	{
		Destroy(transform.parent.gameObject);
	}
}
