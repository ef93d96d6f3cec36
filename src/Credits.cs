/*
 * Scrolls the credits transform toward endPos at a fixed speed and starts the music as soon as the
 * object wakes; Escape returns to the menu.
 */
using UnityEngine;

public class Credits : MonoBehaviour {

	Vector3 startPos;
	public Vector3 endPos;
	public float speed;
	
	public Transform creditsTr;
	public AudioSource source;
	
	bool started = false;
	
	// Use this for initialization
	void Awake () {
		startPos = creditsTr.position;
		// Only endPos.y comes from the inspector, so the scroll is purely vertical.
		endPos.x = startPos.x;
		endPos.z = startPos.z;
		
		Begin ();
	}
	
	public void Begin () {
		started = true;
		source.Play();
	}
	
	// Update is called once per frame
	void Update () {
		if (started) {
			creditsTr.position = Vector3.MoveTowards(creditsTr.position, endPos, Time.deltaTime * speed);
		}
		
		if (Input.GetKeyDown(KeyCode.Escape))
		{			
			Application.LoadLevel("Menu");
		}
	}
}
