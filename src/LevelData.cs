/*
 * Holds per-scene settings on an object tagged LevelData. Find returns null when no tagged object
 * exists, and MusicPlayer checks for that.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelData : MonoBehaviour 
{
	public string levelName = "Beach of Leech";
	public string nextLevelFilename = "01_beach";
	public bool enableBuyMenu = true;
	public bool hasWater = true;
	public LevelType levelType;
	public AudioClip[] playlist;

	public static LevelData Find()
	{
		GameObject levelData = GameObject.FindGameObjectWithTag("LevelData");
		return levelData != null ? levelData.GetComponent<LevelData>() : null;
	}
}
