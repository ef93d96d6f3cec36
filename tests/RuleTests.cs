/*
 * Each test starts the 01_beach scene and drives it through helpers imported from JobTests,
 * checking health, scoring, respawn, explosion and bullet rules by their visible results.
 */
using UnityEngine;
using Xunit;
using static JobTests;

/// <summary>
/// The rules and error paths that the jobs rest on.
/// </summary>
public class RuleTests
{
	[Fact]
	public void ConverterTakesOnlyACarriedPersonAndOneAtATime()
	{
		Start("01_beach");
		Do("goto 0 10");
		// Reaching 0 10 without carrying anyone earns nothing.
		Assert.Equal(0, GameController.Find().money);
		Do("goto 10 0", "goto -10 0", "goto 0 10");
		Assert.Contains("Saved: 1/2", Shown);
		// Person2 still exists, so one trip converts only one person.
		Assert.NotNull(Named("Person2"));
	}

	[Fact]
	public void HealthDiesOnceAndHealsWithNegativeDamage()
	{
		Start("01_beach");
		Named("Soldier").SendMessage("Hurt", 100);
		Named("Soldier").SendMessage("Hurt", 100);
		// The second Hurt lands on a dead soldier and adds no kill.
		Assert.Equal(1, StatsCounter.kills);
		ThePlayer.SendMessage("Hurt", -20);
		// Negative damage heals past 100: 100 - (-20) = 120.
		Assert.Equal(120, PlayerHealth);
	}

	[Fact]
	public void RespawnNeedsARespawnPointAndContinues()
	{
		Start("01_beach");
		ThePlayer.SendMessage("Hurt", 200);
		Do("click Respawn");
		// Respawn is refused until the player has visited a respawn point.
		Assert.True(PlayerHealth < 0);
		Do("goto -4 -4");
		for (int i = 0; i < 3; i++)
		{
			Do("click Respawn");
			Assert.Equal(100, PlayerHealth);
			ThePlayer.SendMessage("Hurt", 200);
		}
		// The fourth respawn fails after three continues are used.
		Do("click Respawn");
		Assert.True(PlayerHealth < 0);
		Assert.Contains("You died :(\n0 Continues", Shown);
	}

	static float Blast(float distance)
	{
		Start("01_beach");
		Do($"goto 0 {-8 + distance}", "face 0 -8", "press Mouse0", "wait 2");
		// Damage taken, counted from the starting health of 100.
		return 100 - PlayerHealth;
	}

	[Fact]
	public void ExplosionDamageFallsOffWithDistance()
	{
		float near = Blast(1.5f), far = Blast(3);
		Assert.True(near > far && far > 0);
		Assert.Equal(0, Blast(4.5f));
	}

	[Fact]
	public void BulletsOfEachSideHitOnlyTheirLayers()
	{
		Start("01_beach");
		Health exploder = Named("Exploder").GetComponent<Health>();
		Do("goto -20 0");
		exploder.GetComponent<Shooting>().Fire1(new Vector3(-34, 0, 0), ThePlayer.transform.position);
		Do("wait 1");
		// The exploder's bullet hurts the player but not itself.
		Assert.Equal(90, PlayerHealth);
		Assert.Equal(30, exploder.myHealth);
		Do("face -40 0", "press Mouse0", "wait 1");
		Assert.Equal(20, exploder.myHealth);
	}
}
