using UnityEngine;

/// <summary>
/// In mode 1 the title jitters around its start position.
/// </summary>
public class TitleSpazm : MonoBehaviour 
{
	public int mode;
	public float strength = 0.1f;
	private Vector3 startPosition;

	void Start()
	{
		startPosition = transform.position;
	}

	void Update()
	{
		if( mode == 1 )
			transform.position = startPosition + new Vector3(Random.Range(-strength, strength), Random.Range(-strength, strength), 0);
	}
}
