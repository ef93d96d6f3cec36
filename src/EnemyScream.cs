/*
 * Plays one random clip the first time the enemy sees the player beyond distanceToPlayer, and cuts
 * it off on death.
 */
using UnityEngine;

public class EnemyScream : EnemyAction {
	
	Pathfinding pathfinding;
	EnemySensor sensor;
	
	public float distanceToPlayer;
	
	public AudioSource source;
	public AudioClip[] clips;
	
	bool triggered;
	
	// Use this for initialization
	void Start () {
		sensor = GetComponent<EnemySensor>();
	}
	
	public override void OnThink(EnemyState state) {
		
		if (!triggered && 
			(sensor.GetSeePlayer() && sensor.GetPlayerDistance() > distanceToPlayer)
			&& !source.isPlaying)
		{
			
			source.clip = clips[Random.Range(0, clips.Length)];
			source.Play();
			// Latches so that each enemy screams only once.
			triggered = true;
		}
	}
	
	void OnDeath()
	{
		source.Stop();
	}
}
