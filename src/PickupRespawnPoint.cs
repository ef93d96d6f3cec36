/*
 * Sets the respawn point at this position plus the addedPos offset, announces it, and removes
 * itself.
 */
using UnityEngine;

public class PickupRespawnPoint : Pickup 
{
	public Vector3 addedPos;

	public override void OnPickup()
	{
		GameController.Find().SetRespawnpoint(transform.position + addedPos);
		GameController.Find().ShowInfotext("Respawn Point Set");
		Remove();
	}
}
