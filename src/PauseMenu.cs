using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Escape toggles the pause menu, which freezes time and audio; the death menu disables that
/// toggle.
/// </summary>
public class PauseMenu : MonoBehaviour 
{
	public GameObject menuParent;
	public GameObject deathMenuParent;
	public Text continuesText;

	bool isVisible;
	float oldTimeScale;
	bool showsDeathMenu;

	// Use this for initialization
	void Awake()
	{
		menuParent.SetActive(false);
		deathMenuParent.SetActive(false);
	}

	public void ShowDeathMenu()
	{
		SetState(false);
		showsDeathMenu = true;
		deathMenuParent.SetActive(true);
		// Set after SetState(false), whose stored scale may not be 1.
		Time.timeScale = 1;

		continuesText.text = "You died :(\n" + GameController.Find().continues + " Continues";
	}

	public void HideDeathMenu()
	{
		SetState(false);
		showsDeathMenu = false;
		deathMenuParent.SetActive(false);
		Time.timeScale = 1;
	}

	public void SetState(bool state)
	{
		if( state ) {
			// The previous scale is saved so that unpausing restores it rather than forcing it to
			// 1.
			oldTimeScale = Time.timeScale;
			Time.timeScale = 0;
		} else {
			Time.timeScale = oldTimeScale;
		}

		AudioListener.pause = state;
		isVisible = state;
		menuParent.SetActive(state);
	}
	
	void Toggle()
	{
		SetState(!isVisible);
	}

	void Update () 
	{
		// Disable visibility on ESC, but not when showing death menu
		if( Input.GetKeyDown(KeyCode.Escape) && !showsDeathMenu )
			Toggle();
	}

	public void Respawn()
	{
		if( GameController.Find().TryRespawn() )
			HideDeathMenu();
	}

	public void RestartLevel()
	{
		// Reloading the scene resets every per-level counter, continues included; time and audio
		// are unfrozen as in ToMainMenu.
		AudioListener.pause = false;
		Time.timeScale = 1;
		SceneManager.LoadScene(SceneManager.GetActiveScene().name);
	}

	public void ToMainMenu()
	{
		// Pausing froze audio and time globally; both would otherwise stay that way in the menu
		// scene.
		AudioListener.pause = false;
		Time.timeScale = 1;
		SceneManager.LoadScene("Menu");
	}
}
