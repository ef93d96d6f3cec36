/*
 * Right mouse toggles slow motion, scaling game time and the physics step by bulletTimeSpeed and
 * restoring the values captured at wake.
 */
using UnityEngine;

public class BulletTimeController : MonoBehaviour {
	
	private bool state = false;
	public float bulletTimeSpeed;
	
	private float regularSpeed;
	private float regularPhysicsSpeed;
	
	
	// Use this for initialization
	void Awake () {
		regularSpeed = Time.timeScale;
		regularPhysicsSpeed = Time.fixedDeltaTime;
	}
	
	void SetBulletTime(bool newState)
	{
		if (state == newState) return;
		state = newState;
		
		if (state)
		{
			Time.timeScale = bulletTimeSpeed;
			// Scaling the fixed step keeps physics steps per real second steady, e.g. speed 0.5
			// with a 0.02 step gives 0.01.
			Time.fixedDeltaTime = bulletTimeSpeed * regularPhysicsSpeed;
		}
		else
		{
			Time.timeScale = regularSpeed;
			Time.fixedDeltaTime = regularPhysicsSpeed;
		}
	}
	
	void Update()
	{
		// Ignored while time is stopped.
		if (Time.timeScale <= 0 ) return;
		
		if (Input.GetMouseButtonDown(1))
		{
			SetBulletTime(!state);
		}
	}
	
}
