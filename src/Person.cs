/*
 * When a Player enters its trigger empty-handed, the person plays its carried animation, becomes
 * the player's carried person, and shows a greeting for eight seconds.
 */
using UnityEngine;

public class Person : MonoBehaviour 
{
	public Animator myAnimator;
	public Sprite personPortrait;

	void OnTriggerEnter(Collider hit) // Only if its rigidbody is kinematic
	{
		Player player = hit.transform.GetComponent<Player>();

		if( player == null )
			return;

		// A player carries only one person at a time.
		if( player.carriedPerson == null )
		{
			myAnimator.SetBool("carried", true);
			player.carriedPerson = transform; // Carried animation

			GameController.Find().DisplayTalkieText(personPortrait, "Nerd", "Hi!", 8);
		}
	}
}
