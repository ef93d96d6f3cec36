using UnityEngine;

/// <summary>
/// Carries a person, takes up weapons and shoots ahead with the left mouse button.
/// </summary>
public class Player : MonoBehaviour 
{
	public Transform carriedPerson;

	public void PickupWeapon(Weapon weapon, int ammo)
	{
		GetComponent<Shooting>().weapon = weapon;
		GetComponent<Shooting>().ammo = ammo;
	}

	public void Resurrect()
	{
		GetComponent<Health>().Resurrect();
	}

	void OnDeath()
	{
		GameObject.FindGameObjectWithTag("PauseMenu").GetComponent<PauseMenu>().ShowDeathMenu();
	}

	void Update()
	{
		if( Input.GetMouseButton(0) )
			GetComponent<Shooting>().Fire1(transform.position, transform.position + transform.forward * 10);
	}
}
