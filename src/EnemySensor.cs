/*
 * Decides whether the enemy perceives the player: within seeDistance with no level geometry
 * between them, always when alwaysKnowPosition is set, or on being hurt. Sightings are remembered
 * for memoryTime seconds, and each think sets the brains' state to HUNT or IDLE.
 */
using UnityEngine;

public class EnemySensor : EnemyAction {
	
	Transform player;
	/// <summary>
	/// Starting far in the past means the player counts as unseen until the first sighting.
	/// </summary>
	float lastSeenTime = -100.0f;
	float playerDistance;
	Vector3 lastKnownPosition;
	public LayerMask levelLayers;
	
	public float seeDistance = 10.0f;
	public float memoryTime = 2;
	
	EnemyBrains brains;
	
	public bool alwaysKnowPosition;
	
	// Use this for initialization
	void Start () {
		brains = GetComponent<EnemyBrains>();
		player = GameObject.FindGameObjectWithTag("Player").transform;
	}
	
	public bool GetSeePlayer() {
		// e.g. memoryTime 2 with the last sighting at 10 s keeps reporting seen until 12 s.
		return Time.time - lastSeenTime < memoryTime;
	}
	
	public float GetPlayerDistance() {
		return playerDistance;
	}
	
	public Vector3 GetLastKnownPosition() {
		return lastKnownPosition;
	}
	

	void SeePlayer() {
		lastSeenTime = Time.time;
		lastKnownPosition = player.position;
		// Distance updates only on a sighting, so it keeps the old value while the sighting is
		// only remembered.
		playerDistance = Vector3.Distance(player.position, transform.position);
	}
	
	public override void OnThink(EnemyState state)
	{
		float distanceToPlayer = Vector3.Distance(player.position, transform.position);
		
		if (alwaysKnowPosition || (distanceToPlayer < seeDistance
	        && !Physics.Linecast(player.position, transform.position, levelLayers)))
		{
			SeePlayer();
		}
		
		if (GetSeePlayer())
		{
			brains.currentState = EnemyState.HUNT;
		}
		else
		{
			brains.currentState = EnemyState.IDLE;
		}
	}
	
	void OnHurt()
	{
		SeePlayer();
	}
}
