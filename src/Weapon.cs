/// <summary>
/// weaponType is the animator's "weapon_type"; delay is the time between shots.
/// </summary>
[System.Serializable]
public class Weapon
{
	public string myName;
	public int weaponType;
	public float delay;
	public bool firesRockets;
}
