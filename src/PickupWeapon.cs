/*
 * Touching it shows a prompt with the weapon's name; picking it up hands the weapon and ammo to
 * the player.
 */
using UnityEngine;

public class PickupWeapon : Pickup 
{
	public Weapon weapon;
	public int ammo;

	public override void OnTouch()
	{
		GameController.Find().ShowInfotext("Press E to pickup " + weapon.myName);
	}

	public override void OnPickup()
	{
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		player.GetComponent<Player>().PickupWeapon(weapon, ammo);
		Remove();
	}
}
