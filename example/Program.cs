// The host's part that the engine plays: builds the scenes, runs the frames and hands typed
// input to the scripts. Art and sound are blank placeholders made by name.
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public static class Program
{
	/// <summary>
	/// Layer numbers for the player, the enemies and the level, turned into bit masks with 1
	/// &lt;&lt; layer; for example, LevelLayer 10 gives the mask 1024.
	/// </summary>
	const int PlayerLayer = 8, EnemyLayer = 9, LevelLayer = 10;
	/// <summary>
	/// Prefabs made by LevelBasics and read by Hurtable, Enemy and BeachScene, so LevelBasics must
	/// run first in each level's builder, or these are still null or belong to the last level
	/// built.
	/// </summary>
	static Transform blood, explosion, grenade;

	public static void Main(string[] args)
	{
		// The first argument names the starting scene; with none, the game starts in Menu.
		Begin(args.Length > 0 ? args[0] : "Menu");
		Print();
		string line;
		// Reads commands until the input ends or a script asks to quit.
		while (!Host.quitRequested && (line = System.Console.ReadLine()) != null)
		{
			// Skips blank lines, and lines holding only a comment after #, so they run no frame
			// and print nothing.
			if (line.Split('#')[0].Trim() == "") continue;
			// A failing command doesn't stop the loop. Handlers called through reflection in Click
			// throw a TargetInvocationException, so the inner exception's message is the one
			// printed.
			try { Command(line); }
			catch (System.Exception e) { System.Console.WriteLine("Error: " + (e.InnerException ?? e).Message); }
			// The UI is printed after every command, failed ones too.
			Print();
		}
	}

	/// <summary>
	/// A fresh start in that scene, with its first frame run.
	/// </summary>
	public static void Begin(string scene)
	{
		// Reset also clears the list of scenes, so all six are added again on every Begin.
		Host.Reset();
		Host.AddScene("Menu", MenuScene);
		Host.AddScene("01_beach", BeachScene);
		Host.AddScene("02_boss", BossScene);
		Host.AddScene("Stats", StatsScene);
		Host.AddScene("DemoEnd", DemoEndScene);
		Host.AddScene("Credits", CreditsScene);
		// This only records the request; the scene is built at the end of the next frame.
		SceneManager.LoadScene(scene);
		// The first frame builds and wakes the scene as it ends; the second runs its Start and
		// first Update.
		Host.Frame();
		Host.Frame();
	}

	/// <summary>
	/// Runs one command; all but wait and look run one frame after it.
	/// </summary>
	public static void Command(string line)
	{
		// Drops everything after #, then splits on spaces. A line with no words leaves words empty
		// and words[0] throws, which is why Main skips such lines.
		string[] words = line.Split('#')[0].Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
		// Read before the command runs. It is null when nothing is tagged Player, as in the Menu
		// scene, and then goto and face throw.
		Transform player = GameObject.FindGameObjectWithTag("Player")?.transform;
		// Kept so that a scene change caused by this command can be detected after its frame.
		string scene = SceneManager.GetActiveScene().name;
		switch (words[0])
		{
			// Each key is down for the next frame only: Host.Press marks it to be released when
			// that frame ends.
			case "press": foreach (string key in words.Skip(1)) Host.Press(Key(key)); break;
			// Stays held over all later frames until a release command.
			case "hold": Host.Hold(Key(words[1])); break;
			case "release": Host.Release(Key(words[1])); break;
			// The name is every word between the command and the last one, so it may contain
			// spaces and quotes. For example, axis "Mouse X" 0.5 sets the axis Mouse X to 0.5.
			case "axis": Host.SetAxis(string.Join(" ", words[1..^1]).Trim('"'), Number(words[^1])); break;
			// Moves the player to (x, 0, z) on the ground plane; y is always 0.
			case "goto": player.position = new Vector3(Number(words[1]), 0, Number(words[2])); break;
			// Turns the player toward a point on the ground. Player fires along transform.forward,
			// so this sets the direction of its shots.
			case "face": player.LookAt(new Vector3(Number(words[1]), 0, Number(words[2]))); break;
			case "click": Click(words[1]); break;
			case "slide":
				// First throws when no slider has that name. Setting the value runs the slider's
				// onValueChanged, so in the Menu this reaches UpdateVolume.
				Object.FindObjectsOfType<Slider>().First(s => s.gameObject.name == words[1]).value = Number(words[2]);
				break;
			// Runs seconds / 0.02 frames, rounded; for example, wait 1 runs 50 frames. It returns,
			// so no extra frame follows.
			case "wait": Host.Run(Number(words[1])); return;
			case "look": Look(); return;
			// An unknown command prints a message and runs no frame.
			default: System.Console.WriteLine("Unknown command: " + words[0]); return;
		}
		// The frame after the command is the one in which scripts see the new input.
		Host.Frame();
		// A new scene gets a frame of its own, so its Start and Update have run.
		if (SceneManager.GetActiveScene().name != scene) Host.Frame();
	}

	/// <summary>
	/// Ignores case, so alpha1 gives Alpha1; a name that isn't a KeyCode throws.
	/// </summary>
	static KeyCode Key(string name) => System.Enum.Parse<KeyCode>(name, true);

	/// <summary>
	/// Uses the invariant culture, so a value such as 0.5 always uses a dot whatever the machine's
	/// locale.
	/// </summary>
	static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

	// Calls the scene's public handler of that name, as a UI button would.
	static void Click(string handler)
	{
		// Takes the first behaviour that has a public parameterless method of that name. The order
		// comes from FindObjectsOfType, so if two scripts share a handler name, only one of them
		// is called.
		MonoBehaviour target = Object.FindObjectsOfType<MonoBehaviour>().FirstOrDefault(b => b.GetType().GetMethod(handler, System.Type.EmptyTypes) != null);
		if (target == null)
			System.Console.WriteLine("No handler " + handler + " in this scene");
		else
			target.GetType().GetMethod(handler, System.Type.EmptyTypes).Invoke(target, null);
	}

	static void Print()
	{
		System.Console.WriteLine("[" + SceneManager.GetActiveScene().name + "]");
		foreach (Component c in Object.FindObjectsOfType<Component>())
		{
			// Only Text, Button, Slider and Image give a line. An Image without a sprite gives
			// null and is skipped, as are all other components.
			string shown = c switch
			{
				Text text => text.text.Replace("\n", " / "),
				Button button => button.interactable ? "button" : "button, disabled",
				Slider slider => slider.value.ToString(CultureInfo.InvariantCulture),
				Image image => image.sprite?.name,
				_ => null
			};
			if (shown != null) System.Console.WriteLine("  " + c.gameObject.name + ": " + shown);
		}
	}

	static void Look()
	{
		foreach (Transform t in Object.FindObjectsOfType<Transform>())
		{
			string line = "  " + t.gameObject.name + " " + t.position;
			// Only the x scale is printed, so this assumes uniform scaling; the boss eyes show
			// scale 2.00.
			if (t.localScale != Vector3.one) line += " scale " + t.localScale.x.ToString("0.00", CultureInfo.InvariantCulture);
			// The camera's heading, rounded to whole degrees.
			if (t.GetComponent<CameraRotation>() != null) line += " turned " + t.eulerAngles.y.ToString("0", CultureInfo.InvariantCulture);
			if (t.GetComponent<Health>() != null) line += " health " + t.GetComponent<Health>().myHealth;
			if (t.GetComponent<ExplodingBarrel>() != null) line += " health " + t.GetComponent<ExplodingBarrel>().health;
			// Shows the clip only while the source is playing.
			if (t.GetComponent<AudioSource>()?.isPlaying == true) line += " playing " + t.GetComponent<AudioSource>().clip.name;
			System.Console.WriteLine(line);
		}
		// timeScale shows whether bullet time or the pause menu has slowed the game.
		System.Console.WriteLine("  time " + Time.time.ToString("0.00", CultureInfo.InvariantCulture) + ", timeScale " + Time.timeScale);
	}

	// A scene object at (x, 0, z); a new GameObject alone is a prefab.
	static GameObject Make(string name, float x = 0, float z = 0, string tag = "Untagged", int layer = 0)
	{
		// The tag and layer are set on the prefab before it is copied, so the copy gets them too.
		var prefab = new GameObject(name) { tag = tag, layer = layer };
		// The copy returned here is the object that gets the components the callers add.
		return Object.Instantiate(prefab, new Vector3(x, 0, z), Quaternion.identity);
	}

	/// <summary>
	/// Stereo at 44100 samples a second. For example, 20 seconds gives 882000 samples, which is a
	/// length of 20 s.
	/// </summary>
	static AudioClip Clip(string name, float seconds) => AudioClip.Create(name, (int)(seconds * 44100), 2, 44100, false);

	/// <summary>
	/// A sprite with only a name; Print shows that name for an Image.
	/// </summary>
	static Sprite Art(string name) => new Sprite { name = name };

	static Text Label(string name, string text = "", GameObject on = null)
	{
		// When on is given, name is unused and the Text goes on that object.
		Text label = (on ?? Make(name)).AddComponent<Text>();
		label.text = text;
		return label;
	}

	static LevelData Level(params AudioClip[] playlist)
	{
		// Tagged LevelData. Level() with no clips gives an empty playlist, which the menu-type
		// scenes use.
		LevelData data = Make("LevelData", tag: "LevelData").AddComponent<LevelData>();
		data.playlist = playlist;
		return data;
	}

	static void MenuScene()
	{
		Level(Clip("menu_theme", 20));
		GameObject music = Make("MusicPlayer", tag: "MusicPlayer");
		music.AddComponent<AudioSource>();
		// The player itself starts with no clips; the scene's tracks are in LevelData.
		music.AddComponent<MusicPlayer>().playlist = new AudioClip[0];

		Menu menu = Make("Menu").AddComponent<Menu>();
		// The buttons carry no handler. Their names match the Menu methods that the click command
		// calls by name, and they appear in the printed UI.
		Make("CallStart").AddComponent<Button>();
		menu.continueButton = Make("CallContinue").AddComponent<Button>();
		Make("CallNightcore").AddComponent<Button>();
		Make("CallQuit").AddComponent<Button>();
		menu.masterVolumeSlider = Make("MasterVolume").AddComponent<Slider>();
		menu.masterVolumeSlider.value = 0.5f;
		menu.musicVolumeSlider = Make("MusicVolume").AddComponent<Slider>();
		menu.musicVolumeSlider.value = 1;
		// Attached after both starting values are set, so those first two sets call nothing. Both
		// sliders share one handler that ignores the value and calls UpdateVolume.
		menu.masterVolumeSlider.onValueChanged = menu.musicVolumeSlider.onValueChanged = value => menu.UpdateVolume();
		menu.menuBackground = Make("Background").AddComponent<Image>();
		menu.menuBackground.sprite = Art("background");
		menu.animeBackground = Art("anime_background");
		// TitleSpazm keeps this start position, and in mode 1 it jitters around it.
		GameObject title = Make("Title", 0, 5);
		Label("Title", "Top-down action", title);
		menu.spazm = title.AddComponent<TitleSpazm>();
		Make("GameKeys").AddComponent<GameKeys>();
	}

	/// <summary>
	/// What both levels hold: the prefabs, the GameController and its HUD, the player and the
	/// pause menu.
	/// </summary>
	static void LevelBasics()
	{
		// Made with new GameObject and not Instantiate, so these prefabs are not placed in the
		// scene.
		blood = new GameObject("BloodSplatter").transform;
		// Four corners of a unit quad lying flat on the ground plane.
		blood.gameObject.AddComponent<MeshFilter>().sharedMesh = new Mesh { name = "Quad", vertices = new[] {
			new Vector3(-0.5f, 0, -0.5f), new Vector3(0.5f, 0, -0.5f), new Vector3(-0.5f, 0, 0.5f), new Vector3(0.5f, 0, 0.5f) } };
		blood.gameObject.AddComponent<BloodSplatterRandomize>();
		explosion = new GameObject("Explosion").transform;
		explosion.gameObject.AddComponent<Light>();
		explosion.gameObject.AddComponent<AudioSource>();
		Explosion blast = explosion.gameObject.AddComponent<Explosion>();
		blast.radius = 4;
		blast.force = 500;
		blast.damagePerSecond = 40;
		blast.sounds = new[] { Clip("boom", 1) };
		grenade = new GameObject("Grenade").transform;
		grenade.gameObject.AddComponent<Rigidbody>();
		Grenade timer = grenade.gameObject.AddComponent<Grenade>();
		// A grenade explodes two seconds after it is thrown, spawning the explosion prefab.
		timer.timer = 2;
		timer.explosionPrefab = explosion;

		GameController controller = Make("GameController", tag: "GameController").AddComponent<GameController>();
		// A shot deals 10 damage and a rocket 40.
		controller.shotPrefab = Bullet("Shot", 10);
		controller.rocketPrefab = Bullet("Rocket", 40);
		// Money drops are falling prefabs that are picked up automatically; each is worth 10, as
		// set on the next line.
		controller.moneyPrefab = MakePickup<PickupMoney>(Drop("Money"), Pickup.PickupType.AUTO, "coin").transform;
		controller.moneyPrefab.GetComponent<PickupMoney>().value = 10;
		controller.guiConvertedText = Label("Goal");
		controller.guiMoneyText = Label("Money");
		controller.guiTimeText = Label("Time");
		controller.guiInfotext = Label("Infotext");
		controller.guiTalkieParent = Make("Talkie");
		controller.guiTalkieImage = controller.guiTalkieParent.AddComponent<Image>();
		// Name and talk text sit on the Talkie object, next to its Image, so the empty names don't
		// matter.
		controller.guiTalkieName = Label("", "", controller.guiTalkieParent);
		controller.guiTalkieText = Label("", "", controller.guiTalkieParent);

		// At the origin, tagged Player so that Command can find it, on layer 8.
		GameObject player = Make("Player", 0, 0, "Player", PlayerLayer);
		// Triggers are touched when the distance between centres is no more than the sum of the
		// radii, so this radius sets how close pickups must be.
		player.AddComponent<Collider>().radius = 1;
		Shooting shooting = Hurtable(player, 100).AddComponent<Shooting>();
		// The pistol can fire at most once every 0.3 s. Ammo keeps its default of -1, which never
		// runs out.
		shooting.weapon = new Weapon { myName = "Pistol", weaponType = 1, delay = 0.3f };
		shooting.grenadePrefab = grenade;
		player.AddComponent<Player>();

		PauseMenu pause = Make("PauseMenu", tag: "PauseMenu").AddComponent<PauseMenu>();
		pause.menuParent = Label("PausePanel", "Paused").gameObject;
		pause.continuesText = Label("DeathPanel");
		// The death panel and its continues text are the same Text object.
		pause.deathMenuParent = pause.continuesText.gameObject;
	}

	static GameObject Hurtable(GameObject g, float health)
	{
		Health hp = g.AddComponent<Health>();
		hp.myHealth = health;
		hp.bloodSplatterPrefab = blood;
		// The mask for layer 10, 1024.
		hp.levelLayers = 1 << LevelLayer;
		return g;
	}

	static GameObject Bullet(string name, int damage)
	{
		Bullet bullet = new GameObject(name).AddComponent<Bullet>();
		bullet.damage = damage;
		// Shots hurt the player's layer when bad and the enemies' layer when good.
		bullet.badLayers = 1 << PlayerLayer;
		bullet.goodLayers = 1 << EnemyLayer;
		// The shift binds tighter than the or, so this is 1024 | 1 = 1025: the level layer plus
		// layer 0, which Make gives objects by default.
		bullet.baseCollisionLayers = 1 << LevelLayer | 1;
		return bullet.gameObject;
	}

	// A prefab that falls to the ground.
	static GameObject Drop(string name)
	{
		var drop = new GameObject(name);
		drop.AddComponent<Rigidbody>();
		return drop;
	}

	static T MakePickup<T>(GameObject g, Pickup.PickupType type, string sound) where T : Pickup, new()
	{
		// A trigger, so the pickup is touched, not blocked.
		g.AddComponent<Collider>().isTrigger = true;
		T pickup = g.AddComponent<T>();
		pickup.pickupType = type;
		pickup.clip = Clip(sound, 0.5f);
		return pickup;
	}

	static PickupWeapon WeaponPickup(GameObject g, Weapon weapon)
	{
		PickupWeapon pickup = MakePickup<PickupWeapon>(g, Pickup.PickupType.MANUAL, "reload");
		pickup.weapon = weapon;
		// A picked-up weapon comes with 30 shots, which Player.PickupWeapon passes to Shooting.
		pickup.ammo = 30;
		return pickup;
	}

	/// <summary>
	/// An enemy that senses, walks and shoots; its other actions are added with Act.
	/// </summary>
	static EnemyBrains Enemy(GameObject g)
	{
		// g is either a bare new GameObject, used as a prefab for a spawner, or a scene object
		// from Make.
		g.layer = EnemyLayer;
		g.AddComponent<Collider>().radius = 0.75f;
		// Each enemy has 30 health and walks by NavMeshAgent.
		Hurtable(g, 30).AddComponent<NavMeshAgent>();
		g.AddComponent<Pathfinding>().secondsBetweenRegraph = 0.5f;
		Shooting shooting = g.AddComponent<Shooting>();
		shooting.isBad = true;
		// A rifle that fires once a second, with bad bullets that hurt the player.
		shooting.weapon = new Weapon { myName = "Rifle", weaponType = 2, delay = 1 };
		shooting.grenadePrefab = grenade;
		EnemySensor sensor = g.AddComponent<EnemySensor>();
		sensor.levelLayers = 1 << LevelLayer;
		EnemyBrains brains = g.AddComponent<EnemyBrains>();
		brains.myRenderer = g.AddComponent<Renderer>();
		brains.moneyBaseAmount = 1;
		brains.randomMoneyAmount = 2;
		// The sensor comes first; Act appends every further action in the order it is called.
		brains.actions = new EnemyAction[] { sensor };
		return brains;
	}

	static T Act<T>(EnemyBrains brains) where T : EnemyAction, new()
	{
		T action = brains.gameObject.AddComponent<T>();
		// Builds a new array on each call, keeping the earlier actions in order.
		brains.actions = brains.actions.Append(action).ToArray();
		return action;
	}

	static void Soldier(EnemyBrains soldier)
	{
		EnemyFollow follow = Act<EnemyFollow>(soldier);
		// Follows to 4 units from the player, shoots within 8, and may throw a grenade within 8
		// units.
		follow.distanceToPlayer = 4;
		follow.myMesh = soldier.transform;
		EnemyShooting gun = Act<EnemyShooting>(soldier);
		gun.shootDistance = 8;
		gun.useGrenades = true;
		gun.grenadeDistance = 8;
		gun.grenadeFrequency = 5;
		gun.grenadeChance = 0.5f;
		Act<EnemyAnimator>(soldier).animator = soldier.gameObject.AddComponent<Animator>();
	}

	static void BeachScene()
	{
		LevelData level = Level(Clip("beach_1", 30), Clip("beach_2", 30));
		level.nextLevelFilename = "02_boss";
		// After Level and before Enemy, which needs the grenade and blood prefabs set here.
		LevelBasics();

		for (int i = 1; i <= 2; i++)
		{
			// Person1 stands at (10, 0, 0) and Person2 at (-10, 0, 0).
			GameObject person = Make("Person" + i, i == 1 ? 10 : -10, 0, "Person");
			person.AddComponent<Collider>().isTrigger = true;
			Person nerd = person.AddComponent<Person>();
			nerd.myAnimator = person.AddComponent<Animator>();
			nerd.personPortrait = Art("nerd");
		}
		GameObject converter = Make("Converter", 0, 10);
		converter.AddComponent<Collider>().isTrigger = true;
		converter.AddComponent<Converter>();

		// A row of pickups along z = -4, from x = -8 to 8.
		MakePickup<PickupHealth>(Make("HealthPickup", 4, -4), Pickup.PickupType.AUTO, "heal").health = 25;
		MakePickup<PickupMoney>(Make("MoneyPickup", 6, -4), Pickup.PickupType.AUTO, "coin").value = 50;
		WeaponPickup(Make("WeaponPickup", 8, -4), new Weapon { myName = "Shotgun", weaponType = 3, delay = 0.8f });
		MakePickup<PickupRespawnPoint>(Make("RespawnPoint", -4, -4), Pickup.PickupType.AUTO, "checkpoint").addedPos = new Vector3(0, 0, 2);
		MakePickup<PickupTriggerJockIntro>(Make("JockIntro", -8, -4), Pickup.PickupType.AUTO, "radio");
		Make("PickupSoundSource", tag: "PickupSoundSource").AddComponent<AudioSource>();

		BuyMenuController buy = Make("BuyMenu", tag: "BuyMenu").AddComponent<BuyMenuController>();
		// A medkit prefab, not in the scene; both the buy menu and the pickup spawner use it.
		GameObject medkit = MakePickup<PickupHealth>(Drop("Medkit"), Pickup.PickupType.AUTO, "heal").gameObject;
		medkit.GetComponent<PickupHealth>().health = 25;
		buy.medikitPrefab = medkit.transform;
		buy.medikitPrice = 50;
		string[] names = { "SMG", "Shotgun", "Rifle", "Minigun", "Sniper", "Rocket Launcher" };
		// Weapon i gets type i + 2 and delay 0.1 + 0.2i. For example, SMG (i = 0) has type 2 and
		// delay 0.1, and Rocket Launcher (i = 5) has type 7, delay 1.1 and fires rockets.
		buy.weaponPrefabs = names.Select((n, i) => WeaponPickup(Drop(n), new Weapon { myName = n, weaponType = i + 2, delay = 0.1f + 0.2f * i, firesRockets = i == 5 }).transform).ToArray();
		// Prices from 100 for SMG up to 350 for Rocket Launcher, in steps of 50.
		buy.weaponPrices = names.Select((n, i) => 100 + 50 * i).ToArray();
		buy.pilotName = "Jock";
		buy.pilotPortrait = Art("jock");
		// Reads "1 Medkit 50$ / 2 SMG 100$ / … / 7 Rocket Launcher 350$".
		buy.guiParent = Label("Prices", "1 Medkit 50$" + string.Concat(names.Select((n, i) => " / " + (i + 2) + " " + n + " " + buy.weaponPrices[i] + "$"))).gameObject;
		// The price list starts hidden.
		buy.guiParent.SetActive(false);

		PickupSpawner drops = Make("PickupSpawner").AddComponent<PickupSpawner>();
		drops.prefabs = new[] { medkit.transform, GameController.Find().moneyPrefab };
		drops.spawnFrequency = 15;
		drops.spawnRadius = 5;

		// Grunt is only a prefab for the spawner; it is not placed in the scene.
		EnemyBrains grunt = Enemy(new GameObject("Grunt"));
		Soldier(grunt);
		EnemySpawner spawner = Make("EnemySpawner", 0, -40).AddComponent<EnemySpawner>();
		spawner.enemyPrefab = grunt.transform;
		spawner.spawnRadius = 3;
		spawner.movementRadius = 5;
		spawner.movementSpeed = 1;

		Soldier(Enemy(Make("Soldier", 30, 0)));
		EnemyBrains guard = Enemy(Make("Guard", 30, 30));
		EnemyPatrol patrol = Act<EnemyPatrol>(guard);
		// Starts at the guard's own position and visits the corners of a triangle.
		patrol.path = new[] { new Vector3(30, 0, 30), new Vector3(36, 0, 30), new Vector3(36, 0, 36) };
		patrol.minDistance = 1;
		EnemyBrains wanderer = Enemy(Make("Wanderer", -30, 30));
		EnemyRandomPatrol wander = Act<EnemyRandomPatrol>(wanderer);
		wander.randomRadius = 5;
		wander.minDistance = 1;
		EnemyScream scream = Act<EnemyScream>(wanderer);
		scream.distanceToPlayer = 5;
		scream.source = wanderer.gameObject.AddComponent<AudioSource>();
		scream.clips = new[] { Clip("scream", 2) };
		EnemyBrains exploder = Enemy(Make("Exploder", -30, 0));
		EnemyFollow rush = Act<EnemyFollow>(exploder);
		// Rushes to 1 unit, inside the 2-unit explode distance.
		rush.distanceToPlayer = 1;
		rush.myMesh = exploder.transform;
		EnemyExploder bomb = Act<EnemyExploder>(exploder);
		bomb.explosion = explosion;
		bomb.explodeDistance = 2;

		GameObject barrel = Make("Barrel", 0, -8);
		barrel.AddComponent<Collider>();
		barrel.AddComponent<ExplodingBarrel>().explosionPrefab = explosion;
		GameObject crate = Make("Crate", 3, -8);
		crate.AddComponent<Collider>();
		crate.AddComponent<Rigidbody>();
		crate.AddComponent<ForceRigidbodySleep>();

		Make("BulletTime").AddComponent<BulletTimeController>().bulletTimeSpeed = 0.2f;
		Make("GameKeys").AddComponent<GameKeys>();
		GameObject camera = Make("Camera", 0, -10);
		// The camera hangs 20 units up at (0, 20, -10).
		camera.transform.position += Vector3.up * 20;
		camera.AddComponent<CameraRotation>().rotationSpeed = 5;
	}

	static void BossScene()
	{
		LevelData level = Level(Clip("boss_theme", 30));
		level.nextLevelFilename = "DemoEnd";
		level.levelType = LevelType.boss;
		level.enableBuyMenu = false;
		LevelBasics();
		for (int i = 1; i <= 2; i++)
		{
			// Eyes at (-3, 0, 10) and (3, 0, 10) on the enemy layer, so good bullets hit them.
			GameObject eye = Make("BossEye" + i, i == 1 ? -3 : 3, 10, "BossEye", EnemyLayer);
			eye.transform.localScale = Vector3.one * 2;
			eye.AddComponent<Collider>().radius = 1;
			BossEye boss = Hurtable(eye, 50).AddComponent<BossEye>();
			boss.affected = eye.transform;
			// Each eye reads the Health added just above, which starts at 50.
			boss.health = eye.GetComponent<Health>();
		}
	}

	static void StatsScene()
	{
		Level();
		StatsMenu stats = Make("Stats").AddComponent<StatsMenu>();
		stats.statsText = Label("", "", stats.gameObject);
		// The button is only shown; click CallContinue reaches StatsMenu.CallContinue by name.
		Make("CallContinue").AddComponent<Button>();
	}

	static void DemoEndScene()
	{
		Level();
		Make("DemoEnd").AddComponent<DemoEndMenu>();
		Label("Thanks", "End of the demo. Thanks for playing!");
		Make("ToMain").AddComponent<Button>();
	}

	static void CreditsScene()
	{
		Level();
		Credits credits = Make("Credits").AddComponent<Credits>();
		credits.creditsTr = Label("CreditsText", "Made with love by the team").transform;
		credits.source = credits.gameObject.AddComponent<AudioSource>();
		credits.source.clip = Clip("credits_theme", 60);
		// The text moves toward (0, 30, 0) at speed 1.
		credits.endPos = new Vector3(0, 30, 0);
		credits.speed = 1;
	}
}
