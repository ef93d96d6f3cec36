/*
 * Alt+Enter switches between windowed and fullscreen mode. The script tracks the mode itself and
 * saves the window size before entering fullscreen, so leaving fullscreen restores that size.
 */
using UnityEngine;

public class GameKeys : MonoBehaviour 
{
	bool isFullscreen;
	int lastWindowWidth;
	int lastWindowHeight;

	void Awake () 
	{
		isFullscreen = Screen.fullScreen;
	}
	
	void Update () 
	{
		// Alt + Enter -> toggle fullscreen
		if( Input.GetKeyDown(KeyCode.Return) && Input.GetKey(KeyCode.LeftAlt) )
			ToggleFullscreen();
	}

	void ToggleFullscreen()
	{
		if( !isFullscreen )
		{
			lastWindowWidth = Screen.width;
			lastWindowHeight = Screen.height;
		}

		isFullscreen = !isFullscreen;

		if( isFullscreen ) 
		{
			// Fullscreen uses the monitor's current resolution.
			Resolution resolution = Screen.currentResolution;
			Screen.SetResolution(resolution.width, resolution.height, true);
		}
		else
		{
			Screen.SetResolution(lastWindowWidth, lastWindowHeight, false);
		}
	}
}
