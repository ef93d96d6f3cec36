/*
 * While the player is seen and farther than distanceToPlayer, paths to a random point within that
 * distance of the last known position and faces the player.
 */
using UnityEngine;

public class EnemyFollow : EnemyAction {

	public float distanceToPlayer;

	Pathfinding pathfinding;
	EnemySensor sensor;
	
	public Transform myMesh;
	
	void Start () {
		
		pathfinding = GetComponent<Pathfinding>();
		sensor = GetComponent<EnemySensor>();

	}

	public override void OnThink(EnemyState state) {
		
		if (sensor.GetSeePlayer() && sensor.GetPlayerDistance() > distanceToPlayer)
		{
			Vector3 newGoal = sensor.GetLastKnownPosition();
			// Keeping the enemy's own height makes LookAt turn the mesh only horizontally.
			newGoal.y = transform.position.y;
			
			Vector3 secondGoal = newGoal;
			// The offset spreads several followers around the player instead of stacking them on
			// one point.
			secondGoal.x += Random.Range(-distanceToPlayer, distanceToPlayer);
			secondGoal.z += Random.Range(-distanceToPlayer, distanceToPlayer);
			
			pathfinding.MoveTowards(secondGoal, false);
			
			myMesh.LookAt(newGoal);
			
		}
	}
}
