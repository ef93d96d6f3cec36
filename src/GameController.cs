/*
 * Runs one level's progress and its heads-up display. At Start it counts the objects tagged Person
 * or BossEye, and it leaves for the Stats scene once all of them are converted or destroyed. It
 * also holds the money and continues, and shows talkie and info messages that Update hides after
 * their end time. Other scripts reach it through Find by its GameController tag, and Update
 * rewrites every HUD text each frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameController : MonoBehaviour 
{
	public GameObject shotPrefab;
	public GameObject rocketPrefab;
	public Text guiConvertedText;
	public Text guiMoneyText;
	public Text guiTimeText;
	public Text guiTalkieName;
	public Text guiTalkieText;
	public Image guiTalkieImage;
	public GameObject guiTalkieParent;
	public Text guiInfotext;
	public Transform moneyPrefab;
	public int continues;
	public Vector3 respawnPoint;

	private float talkieBoxEndTime;
	private bool showsTalkieBox;
	private int maxPersons;
	private int convertedPersons;
	private int maxEyes;
	private int destroyedEyes;
	public int money;
	private float startTime;
	private bool infotextVisible;
	private float hideInfotextTime;

	private LevelType levelType;

	void Start ()
	{
		levelType = LevelData.Find().levelType;
		Shotpool.Setup(shotPrefab, rocketPrefab);

		// Only persons present at Start are counted, so the goal stays fixed for the level.
		maxPersons = GameObject.FindGameObjectsWithTag("Person").Length;
		convertedPersons = 0;

		maxEyes = GameObject.FindGameObjectsWithTag("BossEye").Length;
		destroyedEyes = 0;

		money = 0;
		startTime = Time.time;

		guiTalkieParent.SetActive(false);
		showsTalkieBox = false;
		// Reset on every scene load, so each level or restart gives three respawns.
		continues = 3;

		// The menu's UpdateVolume saves this key; without it the volume falls back to half.
		if( PlayerPrefs.HasKey("MasterVolume") )
			AudioListener.volume = PlayerPrefs.GetFloat("MasterVolume");
		else
			AudioListener.volume = 0.5f;

		infotextVisible = false;
		guiInfotext.text = string.Empty;

		// Counters start fresh on each level load, before Nextlevel writes the end time and
		// following level into them.
		StatsCounter.Reset();
	}

	/// <summary>
	/// Resets the time scale, which the pause menu may have set to 0, and saves the next level as
	/// SavedLevel for the menu's Continue. It then passes the end time to the Stats scene instead
	/// of loading the next level directly.
	/// </summary>
	void Nextlevel()
	{
		Time.timeScale = 1;

		string nextLevel = LevelData.Find().nextLevelFilename;
		PlayerPrefs.SetString("SavedLevel", nextLevel);

		StatsCounter.levelEndTime = Time.time;
		StatsCounter.followingLevel = nextLevel;

		SceneManager.LoadScene("Stats");
	}

	public void ShowInfotext(string text)
	{
		guiInfotext.text = text;
		infotextVisible = true;
		// A new call replaces the text and restarts the three-second timer that Update checks.
		hideInfotextTime = Time.time + 3; // three seconds
	}

	public void SetRespawnpoint(Vector3 position)
	{
		respawnPoint = position;
	}

	/// <summary>
	/// Vector3.zero means no point has been set, so a point exactly at the origin counts as unset.
	/// A failed attempt leaves continues unchanged; with 3 continues, the fourth attempt returns
	/// false.
	/// </summary>
	public bool TryRespawn()
	{
		// continues left and have respawnPoint?
		if( respawnPoint == Vector3.zero || continues <= 0 )
			return false;

		GameObject.FindGameObjectWithTag("Player").transform.position = respawnPoint;
		GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().Resurrect();

		continues--;
		return true;
	}

	public void SpawnMoney(Vector3 position)
	{
		// Integer Random.Range excludes its maximum, so each axis gets a whole angle from 0 to 359
		// degrees.
		Vector3 randEuler = Vector3.one;
		randEuler.x = Random.Range(0, 360);
		randEuler.y = Random.Range(0, 360);
		randEuler.z = Random.Range(0, 360);
		Instantiate(moneyPrefab, position, Quaternion.Euler(randEuler));
	}
	
	public void ConvertPerson()
	{
		// Uses >= rather than ==, so a level with no persons advances on the first call.
		convertedPersons++;

		// if not persons left, proceed to next level
		if( convertedPersons >= maxPersons )
			Nextlevel();
	}

	public void DestroyEye()
	{
		destroyedEyes++;

		// if no eyes left, proceed to next level
		if( destroyedEyes >= maxEyes )
			Nextlevel();
	}

	public void AddMoney(int amount)
	{
		money += amount;
	}

	/// <summary>
	/// For example, with money 50 a cost of 60 returns false and keeps 50, while a cost of 50
	/// succeeds and leaves 0.
	/// </summary>
	public bool TrySpendMoney(int amount)
	{
		if( money < amount )
			return false;

		money -= amount;
		return true;
	}

	public void DisplayTalkieText(Sprite portrait, string talkerName, string talkerText, float duration = 8 /* seconds */)
	{
		guiTalkieParent.SetActive(true);
		showsTalkieBox = true;
		guiTalkieName.text = talkerName;
		guiTalkieText.text = talkerText;
		guiTalkieImage.sprite = portrait;
		// A later call replaces the content and restarts the hide timer.
		talkieBoxEndTime = Time.time + duration;
	}

	public static GameController Find()
	{
		return GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
	}

	void Update () 
	{
		// Any level type other than protests shows the eye counter.
		if( levelType == LevelType.protests )
			guiConvertedText.text = "Saved: " + convertedPersons + "/" + maxPersons;
		else
			guiConvertedText.text = "Eyes Destroyed: " + destroyedEyes + "/" + maxEyes;
		guiMoneyText.text = "Money: " + money.ToString() + "$";
		guiTimeText.text = "Time: " + Mathf.RoundToInt(Time.time - startTime);

		if( showsTalkieBox && talkieBoxEndTime < Time.time )
		{
			guiTalkieParent.SetActive(false);
			showsTalkieBox = false;
		}
		if( infotextVisible && hideInfotextTime < Time.time )
		{
			infotextVisible = false;
			guiInfotext.text = string.Empty;
		}
		
		// Ctrl+F5 skips straight to the next level.
		if( Input.GetKeyDown(KeyCode.F5) && Input.GetKey(KeyCode.LeftControl) )
			Nextlevel();
		if( Input.GetKeyDown(KeyCode.F4) )
			ScreenCapture.CaptureScreenshot("screen"+Random.Range(0, 200)+".png", 4 /* times bigger resolution */);
	}
}
