/*
 * Base enemy behaviour whose OnThink EnemyBrains calls each think step.
 */
using UnityEngine;

public class EnemyAction : MonoBehaviour {

	public virtual void OnThink(EnemyState state)
	{
	
	}
	
}
