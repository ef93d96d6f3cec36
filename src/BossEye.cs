/*
 * Shrinks the affected transform in step with the boss's remaining health each time it is hurt,
 * and reports the eye's death to the game controller.
 */
using UnityEngine;

public class BossEye : MonoBehaviour {

	Vector3 sizeStep;
	
	public Transform affected;
	public Health health;
	public bool zero;
	
	// Use this for initialization
	void Start () {
		sizeStep = affected.localScale / health.myHealth;
		zero = false;
	}
	
	void OnHurt()
	{
		if (zero) return;
		
		// The 0.1 offset keeps the part visible until health reaches zero, which then snaps it to
		// zero scale.
		Vector3 newSize = sizeStep * health.myHealth + (Vector3.one * 0.1f);
		
		if (newSize.x <= 0.1f)
		{
			affected.localScale = Vector3.zero;
			zero = true;
		}
		else
		{
			affected.localScale = newSize;
		}
		
	}
	
	void OnDeath()
	{
		GameController.Find().DestroyEye();
	}
}
