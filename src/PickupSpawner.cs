/*
 * Every spawnFrequency seconds, drops a random prefab 20 units above a navmesh point near the
 * player.
 */
using UnityEngine;
using UnityEngine.AI;

public class PickupSpawner : MonoBehaviour 
{
	public float spawnFrequency = 10;
	public Transform[] prefabs;
	public float spawnRadius;
	private float nextSpawnTime;
	private Transform player;

	// Use this for initialization
	void Awake () 
	{
		// The player is looked up once, so a Player-tagged object must exist when Awake runs.
		player = GameObject.FindGameObjectWithTag("Player").transform;

		nextSpawnTime = Time.time + spawnFrequency;
	}

	void OnDrawGizmosSelected()
	{
		Gizmos.color = Color.blue;
		Gizmos.DrawWireSphere(transform.position, spawnRadius);
	}

	void FixedUpdate()
	{
		if( nextSpawnTime < Time.time )
		{
			Vector3 randPosition = player.position;
			// The offset covers a square of ±spawnRadius around the player, while the gizmo draws
			// a sphere around the spawner itself.
			randPosition.x += Random.Range(-spawnRadius, spawnRadius);
			randPosition.z += Random.Range(-spawnRadius, spawnRadius);

			NavMeshHit hit;
			// Snaps the point to the nearest navmesh location within 1000 units.
			NavMesh.SamplePosition(randPosition, out hit, 1000, NavMesh.AllAreas);

			int rand = Random.Range(0, prefabs.Length);
			Instantiate(prefabs[rand], hit.position + Vector3.up * 20, Quaternion.identity);

			nextSpawnTime = Time.time + spawnFrequency;
		}
	}
}
