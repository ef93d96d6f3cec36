using UnityEngine;

/// <summary>
/// The current level's kills and times, read by the Stats scene.
/// </summary>
public static class StatsCounter
{
	public static int kills;
	public static float levelStartTime;
	public static float levelEndTime;
	public static string followingLevel;

	public static void Reset()
	{
		kills = 0;
		levelStartTime = Time.time;
	}
}
