using UnityEngine;

public class WeaponLauncher : MonoBehaviour {

	public int Ammo = 10;						//the rockets left
}
