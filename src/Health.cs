using UnityEngine;

/// <summary>
/// Negative damage heals; OnHurt and OnDeath are sent only for positive damage, and OnDeath only
/// once until Resurrect.
/// </summary>
public class Health : MonoBehaviour 
{
	public float myHealth = 100f;
	private float startHealth;
	private bool died;

	public Transform bloodSplatterPrefab;
	public LayerMask levelLayers;

	void Start () 
	{
		startHealth = myHealth;
	}

	public void Hurt(float damage)
	{
		myHealth -= damage;

		/* OnHurt */ 
		if( damage > 0 ) {
			gameObject.SendMessage("OnHurt", SendMessageOptions.DontRequireReceiver);

			/* OnDeath */
			if( !died && myHealth <= 0 )
			{
				gameObject.SendMessage("OnDeath", SendMessageOptions.DontRequireReceiver);
				// The flag stops a second death message while health stays at or below zero.
				died = true;

				SplatterBlood();
			}
		}
	}

	public void Resurrect()
	{
		myHealth = startHealth;
		died = false;
	}

	void SplatterBlood()
	{
		// No bloodSplatterPrefab assigned
		if( bloodSplatterPrefab == null )
			return;
		
		// With no level within 10 units below, the stains go around the body itself.
		if( !Physics.Raycast(transform.position, Vector3.down, out RaycastHit hit, 10f, levelLayers) )
			hit.point = transform.position;

		// Spawn 1 - 4 bloodstains on the floor
		for(int i = Random.Range(1, 5); i > 0; i--)
		{
			// point + 5cm up + random offset
			Vector3 randPoint = hit.point + Vector3.up * 0.05f;
			randPoint.x += Random.Range(-1f, 1f);
			randPoint.z += Random.Range(-1f, 1f);

			Instantiate(bloodSplatterPrefab, randPoint, Quaternion.identity);
		}
	}
}
