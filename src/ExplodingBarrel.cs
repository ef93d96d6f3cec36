/*
 * Loses health with each hit and, at zero or below, spawns an explosion and destroys the barrel.
 */
using UnityEngine;

public class ExplodingBarrel : MonoBehaviour {

	public float health = 10;
	public Transform explosionPrefab;
	
	void Hurt(float damage)
	{
		health -= damage;
		if (health <= 0)
		{
			Instantiate(explosionPrefab, transform.position, Quaternion.identity);
			Destroy (gameObject);
		}
	}
}
