using UnityEngine;

public class WeaponController : MonoBehaviour {

	//public variables
	public int CurrentWeapon = 0;				//the weapon in hand
	public GameObject[] WeaponLists;			//the weapons: 0 the minigun, 1 the rocket launcher

	public void LaunchWeapon (int weaponIndex)
	{
		CurrentWeapon = weaponIndex;
	}
}
