/*
 * Drives a main menu made of GameObjects that are switched on and off in response to dfControl
 * mouse events. Start keeps menu music playing and keeps UIMenu alive across scene loads. The
 * children of mainScreen form the top screen, and the quit, mode-select and new-or-load screens
 * are shown by hiding those children and enabling the matching widgets. OnBackToMainMenu undoes
 * all of these. Each of the three launch handlers hides every widget, stops the menu music, shows
 * LoadingText and plays cues. It then starts a coroutine that waits half a second before loading a
 * scene; only a new game first wipes Save data and stores mission 1.
 */
using UnityEngine;
using System.Collections;

public class MainMenu : MonoBehaviour 
{
	public GameObject mainScreen;
	public GameObject LoadingText;
	public GameObject UIMenu;
	public GameObject Yes;
	public GameObject No;
	public GameObject FreeRideMode;
	public GameObject MissionMode;
	public GameObject AreYouSureText;
	public GameObject SelectModeText;
	public GameObject NewGameButton;
	public GameObject ContinueGameButton;
	public GameObject BackButton;
	public GameObject MissionModeText;
	public GameObject SelectGameModeText;
	public GameObject NewGameText;
	
	/// <summary>
	/// Written only by OnStartNewGame, which resets it to 1 and stores it under "missionData".
	/// </summary>
	int missionNumber = 1;
	
	void awake()
	{ 
	}
	
	// Use this for initialization
	void Start () 
	{
		// If the music is already playing, it is left running rather than being restarted from the
		// beginning.
		if(!AudioController.IsPlaying("MenuMusic"))
		{
			AudioController.Play("MenuMusic");
		}
		// UIMenu survives the scene replacement done by Application.LoadLevel, so it is still
		// present in City or CityFreeRoam.
		DontDestroyOnLoad(UIMenu);
	}
	
	/// <summary>
	/// The two arguments are the event signature used to bind these handlers; no handler reads
	/// them.
	/// </summary>
	public void OnShowQuitScreen(dfControl ignore, dfMouseEventArgs args)
	{
		foreach(Transform t in mainScreen.transform)
		{
			if(t != null)
			{
				// Only these two children are hidden, so the other mainScreen children stay
				// visible behind the Yes/No prompt.
				if(t.name == "Quit" || t.name == "Start")
				{
					 t.active = false;
				}
			}
		}
		
		if(AreYouSureText != null)
		{
			AreYouSureText.active = true;
		}
		if(Yes != null)
		{
			Yes.active = true;
		}
		if(No != null)
		{
			No.active = true;
		}
		
		// Stopping first means the cue restarts on each click instead of being skipped while an
		// earlier play is still running.
		AudioController.Stop("MarkerEnter");
		if(!AudioController.IsPlaying("MarkerEnter"))
		{
			AudioController.Play("MarkerEnter");
		}
		
		
	}
	
	
	/// <summary>
	/// Every top-level child is hidden here, unlike the quit screen, and the mode choices plus
	/// BackButton replace them.
	/// </summary>
	public void OnShowSelectScreen(dfControl ignore, dfMouseEventArgs args)
	{
		foreach(Transform t in mainScreen.transform)
		{
			if(t != null)
			{
				t.active = false;
			}
		}
		
		if(SelectModeText != null)
		{
			SelectModeText.active = true;	
		}
		if(FreeRideMode != null)
		{
			FreeRideMode.active = true;	
		}
		if(MissionMode != null)
		{
			MissionMode.active = true;	
		
		}
		if(BackButton != null)
		{
			BackButton.active = true;	
		
		}
		
		AudioController.Stop("MarkerEnter");
		if(!AudioController.IsPlaying("MarkerEnter"))
		{
			AudioController.Play("MarkerEnter");
		}
	}

	
	public void OnShowNewOrLoadScreen(dfControl ignore, dfMouseEventArgs args)
	{
		AudioController.Stop("MarkerEnter");
		if(!AudioController.IsPlaying("MarkerEnter"))
		{
			AudioController.Play("MarkerEnter");
		}
		foreach(Transform t in mainScreen.transform)
		{
			if(t != null)
			{
				t.active = false;
			}
		}
		// The mode buttons from the select screen are turned off because this screen replaces
		// them.
		if(FreeRideMode != null)
		{
			FreeRideMode.active = false;	
		}
		if(MissionMode != null)
		{
			MissionMode.active = false;	
		}
		
		if(NewGameButton != null)
		{
			NewGameButton.active = true;	
		}
		if(ContinueGameButton != null)
		{
			ContinueGameButton.active = true;	
		}
		if(NewGameText != null)
		{
			NewGameText.active = true;	
		}
		if(MissionModeText != null)
		{
			MissionModeText.active = true;	
		}
		if(SelectGameModeText != null)
		{
			SelectGameModeText.active = true;	
		}
		if(SelectModeText != null)
		{
			SelectModeText.active = false;	
		}
		
		
		
		
		if(BackButton != null)
		{
			BackButton.active = true;	
		}
	}
	
	
	/// <summary>
	/// Turns off every widget that any other screen may have enabled, whichever screen the user
	/// came from. It then reactivates all mainScreen children, including Quit and Start hidden by
	/// the quit screen.
	/// </summary>
	public void OnBackToMainMenu(dfControl ignore, dfMouseEventArgs args)
	{	
		if(NewGameButton != null)
		{
			NewGameButton.active = false;	
		}
		if(ContinueGameButton != null)
		{
			ContinueGameButton.active = false;	
		}
		if(SelectModeText != null)
		{
			SelectModeText.active = false;	
		}
		if(BackButton != null)
		{
			BackButton.active = false;	
		}
		if(NewGameText != null)
		{
			NewGameText.active = false;	
		}
		if(MissionModeText != null)
		{
			MissionModeText.active = false;	
		}
		if(SelectGameModeText != null)
		{
			SelectGameModeText.active = false;	
		}
		
		if(AreYouSureText != null)
		{
			AreYouSureText.active = false;	
		}
		if(Yes != null)
		{
			Yes.active = false;	
		}
		if(No != null)
		{
			No.active = false;	
		}
		if(FreeRideMode != null)
		{
			FreeRideMode.active = false;	
		}
		if(MissionMode != null)
		{
			MissionMode.active = false;	
		}
		
		// This runs after the widgets are hidden, so the top screen is the only one left showing.
		foreach(Transform t in mainScreen.transform)
		{
			if(t != null)
			{
				t.active = true;
			}
		}
		
		AudioController.Stop("ButtonClick");
		if(!AudioController.IsPlaying("ButtonClick"))
		{
			AudioController.Play("ButtonClick");
		}
	}
	
	/// <summary>
	/// Hides the whole menu, shows LoadingText, resets saved progress and loads City after a short
	/// delay.
	/// </summary>
	public void OnStartNewGame(dfControl ignore, dfMouseEventArgs args)
	{
		if(NewGameButton != null)
		{
			NewGameButton.active = false;	
		}
		if(ContinueGameButton != null)
		{
			ContinueGameButton.active = false;	
		}
		if(SelectModeText != null)
		{
			SelectModeText.active = false;	
		}
		if(NewGameText != null)
		{
			NewGameText.active = false;	
		}
		if(MissionModeText != null)
		{
			MissionModeText.active = false;	
		}
		if(SelectGameModeText != null)
		{
			SelectGameModeText.active = false;	
		}
		if(BackButton != null)
		{
			BackButton.active = false;	
		}
		if(AudioController.IsPlaying("MenuMusic"))
		{
			AudioController.Stop("MenuMusic");
		}
		
		if(FreeRideMode != null)
		{
			FreeRideMode.active = false;	
		}
		if(MissionMode != null)
		{
			MissionMode.active = false;	
		}
		if(AreYouSureText != null)
		{
			AreYouSureText.active = false;	
		}
		if(Yes != null)
		{
			Yes.active = false;	
		}
		if(No != null)
		{
			No.active = false;	
		}
		
		if(LoadingText != null)
		{
			LoadingText.active = true;	
		}
		
		// There is no Stop before this check, so a MarkerEnter cue still playing from the last
		// click is not restarted.
		if(!AudioController.IsPlaying("MarkerEnter"))
        {
			AudioController.Play("MarkerEnter");
			}
		
		
		if(!AudioController.IsPlaying("radioHelp"))
        {
			AudioController.Play("radioHelp");
			}
		
		// The order matters here. Deleting after the write would erase missionData, so the next
		// scene would find no mission number.
		Save.DeleteAll();
		missionNumber = 1;
		Save.SaveInt("missionData", missionNumber);
		
		
		
		// The scene is loaded from a coroutine so this handler returns at once and the UI changes
		// above can appear first.
		StartCoroutine(OnLoadLevel());
		
		
		
	}
	
		/// <summary>
		/// The 0.5 s wait gives the frames in between a chance to draw LoadingText and start the
		/// cues before the scene is replaced.
		/// </summary>
		IEnumerator OnLoadLevel()
	{
			yield return new WaitForSeconds(0.5f);
			Application.LoadLevel("City");
			
			
	}
	
		/// <summary>
		/// Same delay as OnLoadLevel, but it loads the free-roam scene; no Save data is touched on
		/// this path.
		/// </summary>
		IEnumerator OnLoadFreeRoamLevel()
	{
			yield return new WaitForSeconds(0.5f);
			Application.LoadLevel("CityFreeRoam");
			
			
	}
	
	/// <summary>
	/// The same steps as OnStartNewGame, except that Save is left untouched, so City is loaded with
	/// whatever progress was stored before.
	/// </summary>
	public void OnContinueGame(dfControl ignore, dfMouseEventArgs args)
	{
		if(NewGameButton != null)
		{
			NewGameButton.active = false;	
		}
		if(ContinueGameButton != null)
		{
			ContinueGameButton.active = false;	
		}
		if(SelectModeText != null)
		{
			SelectModeText.active = false;	
		}
		if(NewGameText != null)
		{
			NewGameText.active = false;	
		}
		if(MissionModeText != null)
		{
			MissionModeText.active = false;	
		}
		if(SelectGameModeText != null)
		{
			SelectGameModeText.active = false;	
		}
		if(BackButton != null)
		{
			BackButton.active = false;	
		}
		if(AudioController.IsPlaying("MenuMusic"))
		{
			AudioController.Stop("MenuMusic");
		}
		
		if(FreeRideMode != null)
		{
			FreeRideMode.active = false;	
		}
		if(MissionMode != null)
		{
			MissionMode.active = false;	
		}
		if(AreYouSureText != null)
		{
			AreYouSureText.active = false;	
		}
		if(Yes != null)
		{
			Yes.active = false;	
		}
		if(No != null)
		{
			No.active = false;	
		}
		
		if(LoadingText != null)
		{
			LoadingText.active = true;	
		}
		
		if(!AudioController.IsPlaying("MarkerEnter"))
        {
			AudioController.Play("MarkerEnter");
			}
		
		
		if(!AudioController.IsPlaying("radioHelp"))
        {
			AudioController.Play("radioHelp");
			}
		
		StartCoroutine(OnLoadLevel());
	}
	
	/// <summary>
	/// This path also hides the mainScreen children, so it works even if it is reached while they
	/// are still visible. It loads CityFreeRoam through the second coroutine.
	/// </summary>
	public void OnStartFreeRideModeGame(dfControl ignore, dfMouseEventArgs args)
	{
		if(AudioController.IsPlaying("MenuMusic"))
		{
			AudioController.Stop("MenuMusic");
		}
		
		if(FreeRideMode != null)
		{
			FreeRideMode.active = false;	
		}
		if(MissionMode != null)
		{
			MissionMode.active = false;	
		}
		if(SelectModeText != null)
		{
			SelectModeText.active = false;	
		}
		if(NewGameText != null)
		{
			NewGameText.active = false;	
		}
		if(MissionModeText != null)
		{
			MissionModeText.active = false;	
		}
		if(SelectGameModeText != null)
		{
			SelectGameModeText.active = false;	
		}
		if(BackButton != null)
		{
			BackButton.active = false;	
		}
		if(AreYouSureText != null)
		{
			AreYouSureText.active = false;	
		}
		if(Yes != null)
		{
			Yes.active = false;	
		}
		if(No != null)
		{
			No.active = false;	
		}
		
		foreach(Transform t in mainScreen.transform)
		{
			if(t != null)
			{
				 t.active = false;
			}
		}
		
		if(LoadingText != null)
		{
			LoadingText.active = true;	
		}
		
		
		
		if(!AudioController.IsPlaying("MarkerEnter"))
        {
			AudioController.Play("MarkerEnter");
		}
		
		
		if(!AudioController.IsPlaying("radioHelp"))
        {
			AudioController.Play("radioHelp");
			}
		
		
		StartCoroutine(OnLoadFreeRoamLevel());
	}
	
	
	
	
	public void OnExitGame(dfControl ignore, dfMouseEventArgs args)
	{
		if(!AudioController.IsPlaying("MarkerEnter"))
        {
			AudioController.Play("MarkerEnter");
		}
		
		// Quit is called straight after the cue is started, so the sound may not finish.
		Application.Quit();
	}
}
