using UnityEngine;

public class Converter : MonoBehaviour {

	public int convertationMoney = 100;
	
	void OnTriggerEnter (Collider hit) {
		// Assumes only the player enters this trigger; any other collider gives a null player
		// here.
		Player player = hit.transform.GetComponent<Player>();
		
		if (player.carriedPerson != null)
		{		
			// convert
			Destroy (player.carriedPerson.gameObject);	
			player.carriedPerson = null;
			GameController.Find().AddMoney(convertationMoney);
			GameController.Find().ConvertPerson();		
		}
	}
}
