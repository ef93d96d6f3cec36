/*
 * Counts down timer seconds from Start, then spawns the explosion prefab where it stands and
 * destroys itself.
 */
using UnityEngine;

public class Grenade : MonoBehaviour 
{
	public Transform explosionPrefab;
	public float timer;
	private float explodeTime;

	void Start () 
	{
		explodeTime = Time.time + timer;
	}
	
	void Update () 
	{
		if( explodeTime < Time.time )
		{
			Instantiate(explosionPrefab, transform.position, Quaternion.identity);
			Destroy(gameObject);
		}
	}
}
