/*
 * Integration tests that play the game end to end: each test calls Start, which seeds Random with
 * 7 and loads a scene through Program.Begin, then drives play with text commands sent one by one
 * to Program.Command. The tests check the results through scene objects, on-screen Text,
 * PlayerPrefs and static settings. Host, PlayerPrefs, Screen and Random are static and shared
 * across tests, so the assembly attribute below turns off parallel runs to keep tests from
 * changing each other's world.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a job, each through the example's scenes from a fresh start.
/// </summary>
public partial class JobTests
{
	/// <summary>
	/// The seed is set before the scene loads, so any random draws made while the scene starts come
	/// from the same sequence on every run, and positions such as spawns and drops repeat.
	/// </summary>
	internal static void Start(string scene)
	{
		Random.InitState(7);
		Program.Begin(scene);
	}

	/// <summary>
	/// Commands run strictly in order, so a "hold" stays in effect for the presses that follow it,
	/// as AltEnterTogglesFullscreen relies on.
	/// </summary>
	internal static void Do(params string[] commands)
	{
		foreach (string command in commands) Program.Command(command);
	}

	/// <summary>
	/// The search goes through Transform because every GameObject gets one in its constructor.
	/// FindObjectsOfType skips inactive or destroyed objects, so this gives null for those as well
	/// as for a name that is not present; with duplicate names, the first in Host.objects wins.
	/// </summary>
	internal static GameObject Named(string name) => Object.FindObjectsOfType<Transform>().FirstOrDefault(t => t.gameObject.name == name)?.gameObject;
	/// <summary>
	/// The texts are joined with "|" in object order, so Contains("Nerd|Hi!") expects those two
	/// texts next to each other in that order.
	/// </summary>
	internal static string Shown => string.Join("|", Object.FindObjectsOfType<Text>().Select(t => t.text));
	internal static string Scene => SceneManager.GetActiveScene().name;
	internal static GameObject ThePlayer => GameObject.FindGameObjectWithTag("Player");
	/// <summary>
	/// This throws, not returns a value, when no active object is tagged Player, because ThePlayer
	/// is then null.
	/// </summary>
	internal static float PlayerHealth => ThePlayer.GetComponent<Health>().myHealth;

	[Fact]
	public void MainMenu()
	{
		Start("Menu");
		Assert.False(Named("CallContinue").GetComponent<Button>().interactable);
		Do("slide MasterVolume 0.8", "slide MusicVolume 0.6", "click CallNightcore");
		Assert.Equal(0.8f, PlayerPrefs.GetFloat("MasterVolume"));
		Assert.Equal(1.3f, Named("MusicPlayer").GetComponent<AudioSource>().pitch);
		Assert.Equal("anime_background", Named("Background").GetComponent<Image>().sprite.name);
		Do("click CallStart");
		Assert.Equal("01_beach", Scene);
		Assert.Equal(0.8f, AudioListener.volume);
		// Going back to the menu must show the saved 0.8 on the slider and must not add a second
		// MusicPlayer. Quitting is seen only through the stub's quitRequested flag.
		Do("click ToMainMenu", "click CallQuit");
		Assert.Equal(0.8f, Named("MasterVolume").GetComponent<Slider>().value);
		Assert.Equal(0.8f, PlayerPrefs.GetFloat("MasterVolume"));
		Assert.Single(GameObject.FindGameObjectsWithTag("MusicPlayer"));
		Assert.True(Host.quitRequested);
	}

	[Fact]
	public void MusicCarriesOnAndFades()
	{
		Start("Menu");
		AudioSource music = Named("MusicPlayer").GetComponent<AudioSource>();
		Do("click CallStart", "wait 1");
		Assert.Equal("menu_theme", music.clip.name);
		// One second after leaving the menu, the old track is expected to be partway through a
		// fade: it is neither silent nor at full volume.
		Assert.InRange(music.volume, 0.01f, 0.9f);
		Do("wait 2");
		Assert.Single(GameObject.FindGameObjectsWithTag("MusicPlayer"));
		Assert.StartsWith("beach", music.clip.name);
		Assert.Equal(1, music.volume);
		// Escape is pressed before each long wait, so the music is checked both while paused and
		// after about a minute of play.
		Do("press Escape", "wait 40");
		Assert.True(music.isPlaying);
		Do("press Escape", "wait 31");
		Assert.True(music.isPlaying);
		Do("click ToMainMenu", "wait 1", "click CallStart", "wait 3");
		Assert.Equal(1, music.volume);
	}

	[Fact]
	public void RescueLevel()
	{
		Start("01_beach");
		Do("goto 10 0");
		Assert.Contains("Nerd|Hi!", Shown);
		Do("goto 0 10");
		Assert.Contains("Saved: 1/2|Money: 100$", Shown);
		// Both rescues are done, so reaching the exit is expected to open Stats and save the next
		// level.
		Do("goto -10 0", "goto 0 10");
		Assert.Equal("Stats", Scene);
		Assert.Equal("02_boss", PlayerPrefs.GetString("SavedLevel"));
	}

	[Fact]
	public void BossLevel()
	{
		Start("02_boss");
		Transform eye = Named("BossEye1").transform;
		// The first shot and the wait are expected to shrink the eye only partly. Four more shots
		// at 0.4-second intervals bring its scale to exactly zero.
		Do("face -3 10", "press Mouse0", "wait 1");
		Assert.InRange(eye.localScale.x, 1.5f, 1.9f);
		for (int i = 0; i < 4; i++) Do("press Mouse0", "wait 0.4");
		Do("wait 1");
		Assert.Equal(Vector3.zero, eye.localScale);
		Assert.Contains("Eyes Destroyed: 1/2", Shown);
		Do("face 3 10");
		for (int i = 0; i < 5; i++) Do("press Mouse0", "wait 0.4");
		Do("wait 1");
		Assert.Equal("Stats", Scene);
		Assert.Equal("DemoEnd", PlayerPrefs.GetString("SavedLevel"));
	}

	[Fact]
	public void StatsScreenAndContinue()
	{
		Start("01_beach");
		// Hurt is sent with the default RequireReceiver option, so a Soldier with no Hurt method
		// would log an error, not pass silently.
		Named("Soldier").SendMessage("Hurt", 100);
		Do("wait 3", "hold LeftControl", "press F5");
		// An exact match: the single kill above and the three seconds waited must be the only text
		// shown.
		Assert.Equal("Kills: 1\nTime: 3", Shown);
		Do("click CallContinue");
		Assert.Equal("02_boss", Scene);
		Do("click ToMainMenu");
		Assert.True(Named("CallContinue").GetComponent<Button>().interactable);
		Do("click CallContinue");
		Assert.Equal("02_boss", Scene);
	}

	[Fact]
	public void Hud()
	{
		Start("01_beach");
		Do("wait 2", "goto 10 0");
		Assert.Contains("Time: 2", Shown);
		Do("goto -4 -4");
		// The notice must disappear within 3.1 seconds, while the greeting is expected to stay
		// until the 5-second wait that follows.
		Assert.Contains("Respawn Point Set", Shown);
		Do("wait 3.1");
		Assert.DoesNotContain("Respawn Point Set", Shown);
		Assert.Contains("Hi!", Shown);
		Do("wait 5");
		Assert.DoesNotContain("Hi!", Shown);
		// Old screenshots are deleted first so that Assert.Single counts only the file written by
		// F4. The stub writes that file at once, in the working directory.
		foreach (string old in System.IO.Directory.GetFiles(".", "screen*.png")) System.IO.File.Delete(old);
		Do("press F4");
		Assert.Single(System.IO.Directory.GetFiles(".", "screen*.png"));
	}

	[Fact]
	public void Pickups()
	{
		Start("01_beach");
		Do("goto 8 -4");
		Assert.Contains("Press E to pickup Shotgun", Shown);
		Assert.Equal("Pistol", ThePlayer.GetComponent<Shooting>().weapon.myName);
		Do("press E");
		Assert.Equal("Shotgun", ThePlayer.GetComponent<Shooting>().weapon.myName);
		Assert.Equal(30, ThePlayer.GetComponent<Shooting>().ammo);
		Assert.Null(Named("WeaponPickup"));
		Assert.Equal("reload", Named("PickupSoundSource").GetComponent<AudioSource>().clip.name);
		// The walk collects money, health and a checkpoint in order. The respawn point asserted
		// afterwards is (-4, 0, -2), not the (-4, -4) position the player walked to.
		Do("goto 6 -4", "goto 4 -4", "goto -4 -4", "goto -8 -4");
		Assert.Contains("Money: 50$", Shown);
		Assert.Equal(125, PlayerHealth);
		Assert.Equal(new Vector3(-4, 0, -2), GameController.Find().respawnPoint);
		Assert.Contains("Hi, Jock here!", Shown);
		// Each wait of 6.1 seconds is expected to move the dialogue on by one line.
		Do("wait 6.1");
		Assert.Contains("tell me", Shown);
		Do("wait 6.1");
		Assert.Contains("press TAB", Shown);
	}

	[Fact]
	public void BuyMenu()
	{
		Start("01_beach");
		// With no money, Alpha1 must not drop a Medkit. After the walk to (6, -4), the same key is
		// expected to buy one and leave money at 0 again.
		Do("press Alpha1");
		Assert.Null(Named("Medkit"));
		Assert.Equal(0, GameController.Find().money);
		Do("goto 6 -4", "press Alpha1");
		Assert.Equal(0, GameController.Find().money);
		Vector3 drop = Named("Medkit").transform.position;
		// The Medkit appears about 20 units above the player. The three-second wait lets the stub
		// Rigidbody fall to the ground at y = 0 before the player walks onto it.
		Assert.InRange(Vector3.Distance(drop, ThePlayer.transform.position + Vector3.up * 20), 0, 3);
		Do("wait 3", $"goto {drop.x} {drop.z}");
		Assert.Null(Named("Medkit"));
		Assert.Equal(125, PlayerHealth);
		Do("hold Tab");
		Assert.Contains("1 Medkit 50$", Shown);
		Do("release Tab");
		Assert.DoesNotContain("1 Medkit 50$", Shown);
	}

	[Fact]
	public void PickupSpawnerDropsNearThePlayer()
	{
		Start("01_beach");
		// For the first 14 seconds at z = 20, no pickup may appear beyond z = 10. Three seconds
		// later exactly one must, within 5 units of the player on each axis.
		Do("goto 0 20", "wait 14");
		Assert.DoesNotContain(Object.FindObjectsOfType<Pickup>(), p => p.transform.position.z > 10);
		Do("wait 3");
		Pickup drop = Object.FindObjectsOfType<Pickup>().Single(p => p.transform.position.z > 10);
		Assert.InRange(drop.transform.position.x, -5, 5);
		Assert.InRange(drop.transform.position.z, 15, 25);
	}

	[Fact]
	public void EnemySpawner()
	{
		Start("01_beach");
		Do("goto 0 -30", "wait 1.5");
		EnemySpawner spawner = Named("EnemySpawner").GetComponent<EnemySpawner>();
		GameObject grunt = Named("Grunt");
		Assert.InRange(Vector3.Distance(grunt.transform.position, spawner.transform.position), 0, 5);
		// The spawner's budget is expected to drop to 0 while the Grunt lives and to go back to 1
		// once it is killed.
		Assert.Equal(0, spawner.budget);
		grunt.SendMessage("Hurt", 100);
		Assert.Equal(1, spawner.budget);
	}

	[Fact]
	public void EnemyAi()
	{
		Start("01_beach");
		EnemyBrains soldier = Named("Soldier").GetComponent<EnemyBrains>();
		Vector3 guard = Named("Guard").transform.position, wanderer = Named("Wanderer").transform.position;
		Do("goto 22 0", "wait 1");
		Assert.Equal(EnemyState.HUNT, soldier.currentState);
		Assert.True(soldier.transform.position.x < 29);
		Assert.True(soldier.GetComponent<Animator>().GetFloat("speed") > 0);
		Assert.NotEqual(guard, Named("Guard").transform.position);
		Assert.NotEqual(wanderer, Named("Wanderer").transform.position);
		Do("wait 4");
		Assert.True(PlayerHealth < 100);
		Do("goto 0 -20", "wait 2.5");
		Assert.Equal(EnemyState.IDLE, soldier.currentState);

		// After the kill, the EnemyBrains component counts as null through the stub's == operator,
		// but an object named Soldier is still found. Its Animator, the money dropped on it and
		// its unchanged position after another second are then checked.
		soldier.SendMessage("Hurt", 100);
		Do("wait 1");
		Assert.Equal(1, StatsCounter.kills);
		Assert.True(soldier == null);
		Assert.True(Named("Soldier").GetComponent<Animator>().GetBool("dead"));
		Assert.Contains(Object.FindObjectsOfType<PickupMoney>(), m => Vector3.Distance(m.transform.position, Named("Soldier").transform.position) < 0.1f);
		Vector3 corpse = Named("Soldier").transform.position;
		Do("wait 1");
		Assert.Equal(corpse, Named("Soldier").transform.position);

		Vector3 scream = Named("Wanderer").transform.position + new Vector3(8, 0, 0);
		// Standing 8 units beside the Wanderer for 0.1 seconds must be enough for it to play its
		// scream.
		Do($"goto {scream.x} {scream.z}", "wait 0.1");
		Assert.Equal("scream", Named("Wanderer").GetComponent<AudioSource>().clip.name);
		Do("goto -29 0", "wait 0.1");
		Assert.NotNull(Named("Explosion"));
		Assert.True(Named("Exploder").GetComponent<Health>().myHealth < 0);
	}

	[Fact]
	public void Combat()
	{
		Start("01_beach");
		Do("goto 0 -2", "face 0 -8", "press Mouse0", "wait 0.2");
		// Single fails if the shot made more or fewer than one Bullet, so this also checks that
		// the shot spawned exactly one.
		Bullet shot = Object.FindObjectsOfType<Bullet>().Single();
		Do("wait 1");
		Assert.Null(Named("Barrel"));
		Assert.Empty(Object.FindObjectsOfType<Bullet>());
		Rigidbody crate = Named("Crate").GetComponent<Rigidbody>();
		Assert.False(crate.isKinematic);
		Assert.True(crate.transform.position.x > 3);
		Assert.Equal(100, PlayerHealth);
		Do("press Mouse0");
		// Assert.Same requires that the next shot reuses the earlier Bullet object rather than
		// creating a new one.
		Assert.Same(shot, Object.FindObjectsOfType<Bullet>().Single());

		// Fire2 is called directly with fixed points, bypassing input. After 2.1 seconds an
		// Explosion is expected, and after another second the player must be hurt but still alive.
		ThePlayer.GetComponent<Shooting>().Fire2(Vector3.zero, new Vector3(0, 0, -2));
		Do("wait 2.1");
		Assert.NotNull(Named("Explosion"));
		Do("wait 1");
		Assert.InRange(PlayerHealth, 1, 90);
		Named("Soldier").SendMessage("Hurt", 100);
		Assert.NotNull(Named("BloodSplatter"));
	}

	[Fact]
	public void DeathAndPause()
	{
		Start("01_beach");
		Do("goto -4 -4", "goto 0 0");
		ThePlayer.SendMessage("Hurt", 200);
		// The death screen must show both the message and the number of continues. Respawning is
		// then expected to use up one continue, leaving 2.
		Assert.Contains("You died :(\n3 Continues", Shown);
		Do("click Respawn");
		Assert.Equal(new Vector3(-4, 0, -2), ThePlayer.transform.position);
		Assert.Equal(100, PlayerHealth);
		Assert.Equal(2, GameController.Find().continues);
		Assert.DoesNotContain("You died", Shown);
		Do("press Escape");
		Assert.Equal(0, Time.timeScale);
		Assert.True(AudioListener.pause);
		Do("press Escape");
		Assert.Equal(1, Time.timeScale);
		// RestartLevel is clicked while paused, so the restart must also restore timeScale 1 and
		// unpause audio.
		Do("goto 5 5", "press Escape", "click RestartLevel");
		Assert.Equal(Vector3.zero, ThePlayer.transform.position);
		Assert.Equal(1, Time.timeScale);
		Assert.False(AudioListener.pause);
		Do("click ToMainMenu");
		Assert.Equal("Menu", Scene);
	}

	[Fact]
	public void BulletTimeAndThePauseKeepingIt()
	{
		Start("01_beach");
		Do("press Mouse1");
		Assert.Equal(0.2f, Time.timeScale);
		// 0.004 is 0.02 times 0.2: the fixed step is expected to scale along with the 0.2 time
		// scale. Both are compared to five decimal places.
		Assert.Equal(0.004f, Time.fixedDeltaTime, 5);
		// Mouse1 pressed during the pause must leave timeScale at 0. Unpausing must bring back the
		// bullet-time value of 0.2, not 1.
		Do("press Escape", "press Mouse1");
		Assert.Equal(0, Time.timeScale);
		Do("press Escape");
		Assert.Equal(0.2f, Time.timeScale);
		Do("press Mouse1");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(0.02f, Time.fixedDeltaTime, 5);
	}

	[Fact]
	public void AltEnterTogglesFullscreen()
	{
		Start("Menu");
		// The 1920 width is the stub's fixed currentResolution. The second Return, with Alt still
		// held, must go back to the window size, 768 high, that the stub Screen starts with.
		Do("hold LeftAlt", "press Return");
		Assert.True(Screen.fullScreen);
		Assert.Equal(1920, Screen.width);
		Do("press Return");
		Assert.False(Screen.fullScreen);
		Assert.Equal(768, Screen.height);
	}

	[Fact]
	public void CameraTurnsAndSnaps()
	{
		Start("01_beach");
		Transform camera = Named("Camera").transform;
		Do("hold Mouse2", "axis Mouse X 6", "axis Mouse X 0");
		// A Mouse X value of 6 held for the command turns the camera to 30 degrees. Releasing
		// Mouse2 is expected to snap it to 45, checked to two decimal places.
		Assert.Equal(30, camera.eulerAngles.y, 2);
		Do("release Mouse2");
		Assert.Equal(45, camera.eulerAngles.y, 2);
	}

	[Fact]
	public void CreditsAndDemoEnd()
	{
		Start("Credits");
		float start = Named("CreditsText").transform.position.y;
		Do("wait 2");
		// The credits text is expected to rise 2 units in 2 seconds, checked to one decimal place.
		Assert.Equal(start + 2, Named("CreditsText").transform.position.y, 1);
		Assert.True(Named("Credits").GetComponent<AudioSource>().isPlaying);
		Do("press Escape");
		Assert.Equal("Menu", Scene);
		// Start can be called again within a test to load another scene from a fresh seed.
		Start("DemoEnd");
		Do("click ToMain");
		Assert.Equal("Menu", Scene);
	}
}
