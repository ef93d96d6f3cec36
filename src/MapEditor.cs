using UnityEngine;

/// <summary>
/// Holds asset lists only; it has no behaviour of its own.
/// </summary>
public class MapEditor : MonoBehaviour 
{
	public Transform[] buildingBlocks;
	public Material[] materials;
	public Transform[] entities;

	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
}
