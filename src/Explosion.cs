/*
 * Pushes every rigidbody in radius once at start, then deals distance-scaled damage to those
 * colliders for about a second while its light fades and a random sound plays.
 */
using UnityEngine;

public class Explosion : MonoBehaviour {
	
	Collider[] hitColliders;
	
	public float radius;	
	public float force;
	public float damagePerSecond;
	
	public AudioClip[] sounds;
	
	Light myLight;
	
	float removeTime;
	// Use this for initialization
	void Start () {
		
		// Targets are captured only here, so anything entering later is never damaged.
		hitColliders = Physics.OverlapSphere(transform.position, radius);
		
		for (int i = 0; i < hitColliders.Length; i++) {
		
			if (hitColliders[i].GetComponent<Rigidbody>() != null) {
				
				// Zero-damage Hurt lets receivers react before the push, for example by waking a
				// kinematic body.
				hitColliders[i].SendMessage("Hurt", 0, SendMessageOptions.DontRequireReceiver);
				
				hitColliders[i].GetComponent<Rigidbody>()
				.AddExplosionForce(force, transform.position, radius);
			}
		}
		
		
		myLight = GetComponent<Light>();
		removeTime = Time.time + 1;
		
		int randomSoundIndex = Random.Range(0, sounds.Length);
		GetComponent<AudioSource>().clip = sounds[randomSoundIndex];
		GetComponent<AudioSource>().Play();
	}
	
	void Update () {
	
		for (int i = 0; i < hitColliders.Length; i++)
		{
			// Destroyed colliders compare equal to null and are skipped.
			if (hitColliders[i] != null)
			{
				float distance =  Vector3.Distance(hitColliders[i].transform.position, transform.position);
				// Damage falls off linearly, e.g. 100 per second at half radius gives 50 per
				// second; beyond the radius it turns negative, hence the clamp at zero.
				float amount = damagePerSecond * (1 - distance / radius) * Time.deltaTime;
				amount = Mathf.Clamp(amount, 0, 1000);
				hitColliders[i].SendMessage("Hurt", amount, SendMessageOptions.DontRequireReceiver);
			}
		}
		
		myLight.intensity -= Time.deltaTime;
		
		if (removeTime < Time.time)
		{
			Destroy(gameObject);
		}
	}
}
