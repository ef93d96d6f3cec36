/*
 * When idle, walks a looped list of waypoints and moves to the next one once within minDistance of
 * the current goal.
 */
using UnityEngine;

public class EnemyPatrol : EnemyAction {

	Pathfinding pathfinding;
	
	public Vector3[] path;
	public float minDistance;
	public int currentNode;
	
	bool started;
	
	void OnDrawGizmosSelected()
	{
		if (path.Length < 2) return;
		
		Gizmos.color = Color.green;
		for (int i = 0; i < path.Length-1; i++)
		{
			Gizmos.DrawLine(path[i], path[i+1]);
		}
		// Closes the loop back to the first point.
		Gizmos.DrawLine(path[path.Length-1], path[0]);
	}
	
	public Vector3 getCurrentGoal()
	{
		return path[currentNode];
	}
	
	void Start () {
		
		currentNode = 0;
		pathfinding = GetComponent<Pathfinding>();
	}
	
	public override void OnThink(EnemyState state)
	{
		if (state != EnemyState.IDLE)
			return;
		
		// The first think also advances the index, so a fresh patrol heads to node 1 rather than
		// node 0.
		if (pathfinding.GetDistanceToGoal() < minDistance || !started)
		{
			currentNode ++;
			// Wraps back to the first node after the last.
			if (currentNode == path.Length) currentNode = 0;
			
			pathfinding.MoveTowards(path[currentNode], true);
			started = true;
		}
		
	}
}
