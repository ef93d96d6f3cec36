using UnityEngine;

public class Converter : MonoBehaviour {

	public int convertationMoney = 100;
	
	void OnTriggerEnter (Collider hit) {
		// Any other collider, such as an enemy, gives a null player here.
		Player player = hit.transform.GetComponent<Player>();
		
		if (player != null && player.carriedPerson != null)
		{		
			// convert
			Destroy (player.carriedPerson.gameObject);	
			player.carriedPerson = null;
			GameController.Find().AddMoney(convertationMoney);
			GameController.Find().ConvertPerson();		
		}
	}
}
