/*
 * Keeps the rigidbody asleep and kinematic until it is first hurt, then hands it to physics and
 * can move it to postCollisionLayer.
 */
using UnityEngine;

public class ForceRigidbodySleep : MonoBehaviour {

	int postCollisionLayer = 16;
	public bool becomeWalkableAfterHurt = true;
	
	// Use this for initialization
	void Awake () {
		GetComponent<Rigidbody>().Sleep();
		GetComponent<Rigidbody>().isKinematic = true;
	}
	
	void Hurt(float damage)
	{
		GetComponent<Rigidbody>().isKinematic = false;
		GetComponent<Rigidbody>().WakeUp();
		
		if (becomeWalkableAfterHurt)
		{
			gameObject.layer = postCollisionLayer;
		}
	}
}
