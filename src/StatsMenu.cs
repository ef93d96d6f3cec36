using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Shows the finished level's kills and time; continue loads the level that follows.
/// </summary>
public class StatsMenu : MonoBehaviour 
{
	public Text statsText;

	void Start()
	{
		statsText.text = "Kills: " + StatsCounter.kills + "\nTime: " 
			+ Mathf.RoundToInt(StatsCounter.levelEndTime - StatsCounter.levelStartTime);
	}

	public void CallContinue()
	{
		SceneManager.LoadScene(StatsCounter.followingLevel);
	}
}
