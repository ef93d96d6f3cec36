using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Menu : MonoBehaviour 
{
	public string continueLevel;
	public Sprite animeBackground;
	public Image menuBackground;
	public TitleSpazm spazm;
	public Slider masterVolumeSlider;
	public Slider musicVolumeSlider;
	public Button continueButton;

	/// <summary>
	/// The continue button is enabled only once a level has been saved by Nextlevel.
	/// </summary>
	void Awake()
	{
		continueButton.interactable = PlayerPrefs.HasKey("SavedLevel");

		if( PlayerPrefs.HasKey("MusicVolume") )
		{
			// Both values are read when only the music key is checked, because UpdateVolume writes
			// both keys together. The master volume is read first: setting a slider calls
			// UpdateVolume, which saves both sliders.
			float masterVolume = PlayerPrefs.GetFloat("MasterVolume");
			musicVolumeSlider.value = PlayerPrefs.GetFloat("MusicVolume");
			masterVolumeSlider.value = masterVolume;
			UpdateVolume();
		}
	}

	/// <summary>
	/// A 1.3 pitch speeds up and raises the music; the sprite and the spazm mode switch the title
	/// screen along with it.
	/// </summary>
	public void CallNightcore()
	{
		MusicPlayer.Find().GetComponent<AudioSource>().pitch = 1.30f;
		menuBackground.sprite = animeBackground;
		spazm.mode = 1;
	}

	public void CallStart()
	{
		// so that the Awake method can receive if it should show the continue button
		PlayerPrefs.Save();

		SceneManager.LoadScene("01_beach");
	}

	public void CallContinue()
	{
		PlayerPrefs.Save();

		SceneManager.LoadScene(PlayerPrefs.GetString("SavedLevel"));
	}

	public void CallQuit()
	{
		Application.Quit();
	}

	/// <summary>
	/// Meant for slider callbacks; it saves on every call.
	/// </summary>
	public void UpdateVolume()
	{
		MusicPlayer.Find().GetComponent<AudioSource>().volume = musicVolumeSlider.value;
		AudioListener.volume = masterVolumeSlider.value;
		PlayerPrefs.SetFloat("MasterVolume", masterVolumeSlider.value);
		PlayerPrefs.SetFloat("MusicVolume", musicVolumeSlider.value);
	}
}
