using UnityEngine;

/// <summary>
/// Fires the weapon's bullets from the Shotpool and throws grenades.
/// </summary>
public class Shooting : MonoBehaviour 
{
	public Weapon weapon;
	// Below zero the ammo never runs out.
	public int ammo = -1;
	public bool isBad;
	public Transform grenadePrefab;

	private float nextShotTime;

	public void Fire1(Vector3 from, Vector3 target)
	{
		if( nextShotTime > Time.time || ammo == 0 )
			return;

		Bullet bullet = Shotpool.Get(weapon.firesRockets);
		bullet.transform.position = from;
		bullet.transform.LookAt(target);
		bullet.isBad = isBad;
		bullet.Begin();

		nextShotTime = Time.time + weapon.delay;
		if( ammo > 0 )
			ammo--;
	}

	public void Fire2(Vector3 from, Vector3 target)
	{
		Transform grenade = Instantiate(grenadePrefab, from, Quaternion.identity);
		// Lands near the target after about a second.
		grenade.GetComponent<Rigidbody>().velocity = target - from + Vector3.up * 5;
	}
}
