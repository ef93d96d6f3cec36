using UnityEngine;
using UnityEngine.AI;

public class Pathfinding : MonoBehaviour {
	
	NavMeshAgent agent;

	// Used to throttle pathfinding updates on follow logic to prevent pathfinding overload
	public float secondsBetweenRegraph;

	// Indicates the next time the object can calculate a new path for pathfinding
	float nextRegraph;

    Vector3 currentGoal;

    void Start () {
		agent = GetComponent<NavMeshAgent>();
    }

    public void MoveTowards(Vector3 point, bool force=false)
    {
        // force skips the throttle, but still restarts the wait below.
        if (nextRegraph < Time.time || force)
        {
            // Stop 2 units short along the line from this object: a target 10 units away becomes
            // 8. If the target equals this position, Normalize gives zero and the goal stays as
            // is.
            Vector3 pointShift = point - transform.position;
            pointShift.Normalize();
            pointShift *= -2f;
            point += pointShift;

            agent.SetDestination(point);
            currentGoal = point;
            nextRegraph = Time.time + secondsBetweenRegraph;
        }
    }

	public void Stop()
	{
		agent.Stop();
	}

	void OnDeath()
    {
        Stop();
    }

    public Vector3 GetCurrentGoal()
    {
        return currentGoal;
    }

    public float GetDistanceToGoal()
    {
        return agent.remainingDistance;
    }

    public float GetCurrentSpeed()
    {
        return agent.velocity.magnitude;
    }
}
