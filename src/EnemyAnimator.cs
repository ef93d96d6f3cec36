/*
 * Feeds the enemy's path speed and current weapon type to the animator each think step, and sets
 * the dead flag when asked.
 */
using UnityEngine;

public class EnemyAnimator : EnemyAction {

	Pathfinding pathfinding;
	Shooting shooting;
	
	public Animator animator;
	
	void Start () {
		
		shooting = GetComponent<Shooting>();
		// Start with weapon type 1 until the first think reads the real weapon.
		animator.SetInteger("weapon_type", 1);
		pathfinding = GetComponent<Pathfinding>();
	}
	
	public void PlayDeath()
	{
		animator.SetBool("dead", true);
	}
	
	public override void OnThink(EnemyState state)
	{
		animator.SetFloat("speed", pathfinding.GetCurrentSpeed());
		animator.SetInteger("weapon_type", shooting.weapon.weaponType);
	}
}
