/*
 * Moves a bullet by linecasting from its last position to the next one each physics step. It hurts
 * and pushes whatever it hits, and deactivates itself on a hit or when its lifetime ends. Begin
 * must run before each use, because it sets the hit layers, the expiry time and the start
 * position.
 */
using UnityEngine;

public class Bullet : MonoBehaviour {

	public bool isBad;
	public LayerMask badLayers;
	public LayerMask goodLayers;
	public LayerMask baseCollisionLayers;
	
	public float force = 15;
	public float rigidbodyForce = 15;
	public float lifetime = 1;
	public int damage = 1;
	
	private float removeTime;
	private Vector3 oldPosition;
	
	private LayerMask collisionLayers;
	
	public void Begin () {	
		collisionLayers = baseCollisionLayers;
		// Bad bullets also hit badLayers and the rest hit goodLayers, on top of the base layers.
		if (isBad)
			collisionLayers = collisionLayers + badLayers;
		else
			collisionLayers = collisionLayers + goodLayers;
		removeTime = Time.time + lifetime;
		oldPosition = transform.position;
	}
	
	void FixedUpdate () {
		Vector3 newPosition = transform.rotation * Vector3.forward * force * Time.deltaTime + oldPosition;
		
		RaycastHit hit;
		// Casting the whole segment catches targets that a fast bullet would step over between
		// frames.
		if (Physics.Linecast(oldPosition, newPosition, out hit, collisionLayers))
		{
			hit.transform.SendMessage("Hurt", damage, SendMessageOptions.DontRequireReceiver);
			
			if (hit.rigidbody != null)
			{
				Vector3 forceAmount = transform.rotation * Vector3.forward * rigidbodyForce;
				hit.rigidbody.AddForceAtPosition(forceAmount, hit.point);
			}
			
			Remove();
		}
		
		transform.position = newPosition;
		oldPosition = newPosition;
		
		if (removeTime < Time.time)
		{
			Remove();
		}
	}
	
	void Remove()
	{
		gameObject.SetActive(false);
	}
}
