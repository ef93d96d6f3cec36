/*
 * Loads the Menu scene when ToMain is called.
 */
using UnityEngine;

public class DemoEndMenu : MonoBehaviour {

	public void ToMain()
	{
		Application.LoadLevel("Menu");
	}
}
