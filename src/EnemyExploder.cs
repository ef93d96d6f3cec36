/*
 * Once the enemy sees the player within explodeDistance, spawns the explosion prefab and sends
 * itself lethal damage.
 */
using UnityEngine;

public class EnemyExploder : EnemyAction {
	
	public Transform explosion;
	
	public float explodeDistance;
	
	EnemySensor sensor;
	
	void Start () {
		sensor = GetComponent<EnemySensor>();
	}
	
	public override void OnThink(EnemyState state)
	{
		if (sensor.GetSeePlayer() && sensor.GetPlayerDistance() < explodeDistance)
		{
			Instantiate (explosion, transform.position, Quaternion.identity);
			SendMessage("Hurt", 9001); // Boop!
		}
		
	}
}
