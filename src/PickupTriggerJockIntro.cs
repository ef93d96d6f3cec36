/*
 * Shows the buy menu's intro text when picked up, then removes itself.
 */
using UnityEngine;

public class PickupTriggerJockIntro : Pickup 
{
	public override void OnPickup()
	{
		BuyMenuController.Find().ShowIntroText();
		Remove();
	}
}
