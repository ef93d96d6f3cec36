/*
 * Base class for pickups: subclasses override OnTouch and OnPickup and call Remove. AUTO pickups
 * fire on entering the trigger. MANUAL pickups call OnTouch on entry, then fire on each physics
 * step while E is held inside.
 */
using UnityEngine;

public class Pickup : MonoBehaviour 
{
	public enum PickupType {AUTO, MANUAL}

	public PickupType pickupType = PickupType.MANUAL;
	/// <summary>
	/// When set, Remove destroys this object instead of the script's own, such as a parent.
	/// </summary>
	public GameObject myGameObjectOverrride;
	public AudioClip clip;

	void OnTriggerStay(Collider hit)
	{
		if( pickupType == PickupType.MANUAL && Input.GetKey(KeyCode.E) )
		{
			OnPickup();
		}
	}

	void OnTriggerEnter(Collider hit)
	{
		if( pickupType == PickupType.AUTO )
		{
			OnPickup();
		}
		else
		{
			OnTouch();
		}
	}

	void PlaySound()
	{
		// order matters!
		if( clip != null )
		{
			// A shared, tagged source plays the sound, so it can keep playing after the pickup is
			// destroyed.
			GameObject soundObject = GameObject.FindGameObjectWithTag("PickupSoundSource");
			soundObject.GetComponent<AudioSource>().clip = clip;
			soundObject.GetComponent<AudioSource>().Play();
		}
	}

	public virtual void OnTouch()
	{
		// override this please
		// show "Press E to pickup XYZ"
	}

	public virtual void OnPickup() // Picked up with "E"
	{
		// override this please
	}

	protected void Remove()
	{
		PlaySound();
		if( myGameObjectOverrride != null ) 
			Destroy(myGameObjectOverrride);
		else
			Destroy(gameObject);
	}
}
