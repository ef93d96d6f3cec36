/*
 * Shoots at the player's last known position when the player is seen and within shootDistance.
 * Grenades are tried at most once per grenadeFrequency within grenadeDistance.
 */
using UnityEngine;

public class EnemyShooting : EnemyAction {
	
	Shooting shooting;
	
	EnemySensor sensor;
	
	public float shootDistance;
	
	public bool useGrenades;
	public float grenadeDistance;
	public float grenadeFrequency;
	public float grenadeChance;
	float nextGrenade = 0;
	
	void Start () {
		
		
		shooting = GetComponent<Shooting>();
		sensor = GetComponent<EnemySensor>();
	}
	
	public override void OnThink(EnemyState state) {
		
		if (sensor.GetSeePlayer())
		{
			if (sensor.GetPlayerDistance() < shootDistance)
			{
				// Aims half a unit above the recorded position.
				shooting.Fire1(transform.position, sensor.GetLastKnownPosition() + Vector3.up * 0.5f);
			}
			
			if (sensor.GetPlayerDistance() < grenadeDistance && nextGrenade < Time.time)
			{
				// A throw needs a random value above grenadeChance, so 0.3 throws about 70% of the
				// time; skipped throws still start the cooldown.
				if (Random.value > grenadeChance)
					shooting.Fire2(transform.position, sensor.GetLastKnownPosition() + Vector3.up * 0.5f);
				
				
				nextGrenade = Time.time + grenadeFrequency;
			}
			
		}
		
	}
}
