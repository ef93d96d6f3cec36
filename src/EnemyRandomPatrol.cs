/*
 * When idle, wanders between random goals in a square around the spawn point and picks a new goal
 * once within minDistance, or on the first think.
 */
using UnityEngine;

public class EnemyRandomPatrol : EnemyAction {
	
	Pathfinding pathfinding;
	
	Vector3 randomAreaA;
	Vector3 randomAreaB;
	
	public float randomRadius;
	public float minDistance;
	
	bool started;
	
	void OnDrawGizmosSelected()
	{		
		Gizmos.color = Color.green;
		Gizmos.DrawWireSphere(transform.position, randomRadius);
	}
	
	void Start () {
		
		pathfinding = GetComponent<Pathfinding>();
		// The corners are fixed at Start, so the area stays around the spawn point as the enemy
		// moves; e.g. radius 5 at the origin spans -5 to 5 on x and z.
		randomAreaA = transform.position + new Vector3(-randomRadius, 0, -randomRadius);
		randomAreaB = transform.position + new Vector3(randomRadius, 0, randomRadius);
	}
	
	public override void OnThink(EnemyState state)
	{
		if (state != EnemyState.IDLE)
			return;
		
		if (pathfinding.GetDistanceToGoal() < minDistance || !started)
		{
			Vector3 newGoal = Vector3.zero;
			
			newGoal.x = Random.Range(randomAreaA.x, randomAreaB.x);
			newGoal.y = transform.position.y;
			newGoal.z = Random.Range(randomAreaA.z, randomAreaB.z);
			
			pathfinding.MoveTowards(newGoal, true);
			started = true;
		}
		
	}
}
