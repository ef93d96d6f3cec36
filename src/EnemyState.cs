/// <summary>
/// Names the two enemy states, IDLE and HUNT.
/// </summary>
public enum EnemyState
{
	IDLE,
	HUNT
}
