/*
 * Heals the player by passing negative damage to Health.Hurt, which then sends no hurt or death
 * message.
 */
using UnityEngine;

public class PickupHealth : Pickup 
{
	public int health;

	public override void OnPickup()
	{
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		player.GetComponent<Health>().Hurt(-health);

		Remove();
	}
}
