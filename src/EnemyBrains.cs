/*
 * Runs every action's OnThink each physics step for five seconds after the renderer was last
 * visible. On death it counts the kill, pays out money and leaves the body in place to animate.
 */
using UnityEngine;

public class EnemyBrains : MonoBehaviour {
	
	public EnemyState currentState;
	public Renderer myRenderer;
	public EnemyAction[] actions;
	
	float thinkTime;
	
	public int moneyBaseAmount;
	public int randomMoneyAmount;
	public EnemySpawner spawner;
	
	void FixedUpdate () {
		
		if (thinkTime > 0)
		{
			for (int i = 0; i < actions.Length; i++)
			{
				actions[i].OnThink(currentState);
			}
			
			thinkTime -= Time.deltaTime;
		}
		
		if (myRenderer.isVisible)
		{
			thinkTime = 5;
		}
		
	}
	
	void OnDeath()
	{
		StatsCounter.kills ++;
		if (spawner != null) spawner.EnemyCallbackDeath();
		// The integer Random.Range excludes its top, so base 3 and random 2 give 3 or 4 coins.
		int moneyAmount = Random.Range(0, randomMoneyAmount) + moneyBaseAmount;
		GameController gc = GameController.Find();
		
		for (int i = 0; i < moneyAmount; i++)
		{
			gc.SpawnMoney(transform.position);
		}
	
		// Removing this component and the collider stops thinking and further hits while the
		// corpse stays.
		Destroy(this);
		
		if (GetComponent<Collider>() != null)
			Destroy (GetComponent<Collider>());
		
		if (GetComponent<EnemyAnimator>() != null)
			GetComponent<EnemyAnimator>().PlayDeath();
	}
}
