/*
 * Spawns enemies from a point that wanders around the player. Each physics step it moves toward a
 * goal picked at random within movementRadius of the player and grows its budget over time. While
 * the player is within minDistanceToPlayers, it spends one budget point per spawn at
 * spawnFrequency intervals. Spawned enemies call back on death, which returns a budget point and
 * delays the next spawn.
 */
using UnityEngine;

public class EnemySpawner : MonoBehaviour {
	
	public bool activated = false;
	public Transform enemyPrefab;
	
	public float minDistanceToPlayers = 20;	
	float nextBudgetIncrease;
	public int budget = 1;
	public float budgetIncreaseFrequency =20;
	
	public float spawnRadius;
	public float spawnFrequency = 1;	
	float nextSpawnTime;
	
	public float movementRadius;
	public float movementSpeed;
	
	public Vector3 currentGoal;
	public Vector3 startPosition;
	
	Transform player;
	
	float nextGoalForceTime;
	
	void OnDrawGizmosSelected()
	{		
		Gizmos.color = Color.red;
		Gizmos.DrawWireSphere(transform.position, minDistanceToPlayers);
		
		Gizmos.color = Color.blue;
		Gizmos.DrawWireSphere(transform.position, movementRadius);
	}
	
	// Use this for initialization	
	void Awake () {
		
		startPosition = transform.position;
		currentGoal = startPosition;
		
		player = GameObject.FindGameObjectWithTag("Player").transform;
		
		// Random offsets keep several spawners from acting in step.
		nextBudgetIncrease = Time.time + Random.Range(0f, budgetIncreaseFrequency * 2);
		nextSpawnTime = Time.time + Random.Range(0, spawnFrequency);
	}
	
	void OnTriggerEnter()
	{
		activated = true;
	}
	
	float NearestPlayerDistance () {
		return Vector3.Distance(transform.position, player.position);
	}
	
	public void EnemyCallbackDeath()
	{
		// After a death the next spawn waits twice the usual interval, e.g. 2 s for a frequency of
		// 1.
		nextSpawnTime = Time.time + spawnFrequency * 2;
		budget += 1;
	}
	
	void FixedUpdate () {
		float distance = Vector3.Distance(transform.position, currentGoal);
		
		// A new goal is chosen on arrival within 0.5 units or when the 7.5 second limit passes; at
		// start the limit is zero, so the first step picks one at once.
		if (distance > 0.5f && nextGoalForceTime > Time.time)
		{
			transform.position = Vector3.MoveTowards(transform.position, currentGoal, Time.deltaTime * movementSpeed);
		}
		else
		{
			float randomX = Random.Range(player.position.x - movementRadius, player.position.x + movementRadius);
			float randomZ = Random.Range(player.position.z - movementRadius, player.position.z + movementRadius);
			
			currentGoal = new Vector3(randomX, transform.position.y, randomZ);
			nextGoalForceTime = Time.time + 7.5f;
			
			
		}
		
		if (nextBudgetIncrease < Time.time)
		{
			budget ++;
			// Later increases come every one to two budgetIncreaseFrequency periods.
			nextBudgetIncrease = Time.time + budgetIncreaseFrequency 
				+ Random.Range(0f, budgetIncreaseFrequency);
		}
		
		// Recomputed every step from distance alone, so it replaces whatever OnTriggerEnter set.
		activated = NearestPlayerDistance() < minDistanceToPlayers;
		// make enemies
		
		if (activated && budget > 0 && nextSpawnTime < Time.time)
		{
			Vector3 spawnPosition = transform.position;
			spawnPosition.x += Random.Range(-spawnRadius, spawnRadius);
			spawnPosition.z += Random.Range(-spawnRadius, spawnRadius);
			
			UnityEngine.AI.NavMeshHit hit;
			// Snaps the random spot to the nearest navmesh point within 1000 units in any area.
			UnityEngine.AI.NavMesh.SamplePosition(spawnPosition, out hit, 1000, -1);
			
			// Setting spawner lets the enemy's death call EnemyCallbackDeath.
			Instantiate(enemyPrefab, hit.position, Quaternion.identity).GetComponent<EnemyBrains>().spawner = this;
			nextSpawnTime = Time.time + spawnFrequency;
			budget --;
		}
	}
}
