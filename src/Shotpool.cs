using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hands out bullets that removed themselves (deactivated) before making new ones.
/// </summary>
public static class Shotpool
{
	static GameObject shotPrefab;
	static GameObject rocketPrefab;
	static List<Bullet> shots;
	static List<Bullet> rockets;

	/// <summary>
	/// Called by each level's GameController, so the pools start empty in every level.
	/// </summary>
	public static void Setup(GameObject shot, GameObject rocket)
	{
		shotPrefab = shot;
		rocketPrefab = rocket;
		shots = new List<Bullet>();
		rockets = new List<Bullet>();
	}

	public static Bullet Get(bool rocket)
	{
		List<Bullet> pool = rocket ? rockets : shots;

		foreach (Bullet bullet in pool)
		{
			if (!bullet.gameObject.activeSelf)
			{
				bullet.gameObject.SetActive(true);
				return bullet;
			}
		}

		Bullet newBullet = Object.Instantiate(rocket ? rocketPrefab : shotPrefab, Vector3.zero, Quaternion.identity).GetComponent<Bullet>();
		pool.Add(newBullet);
		return newBullet;
	}
}
