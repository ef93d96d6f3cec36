/*
 * Adds value to the GameController's money, then removes the pickup.
 */
using UnityEngine;

public class PickupMoney : Pickup 
{
	public int value;

	public override void OnPickup()
	{
		GameController.Find().AddMoney(value);
		Remove();
	}
}
