using UnityEngine;

/// <summary>
/// Game flow for GameUIController's buttons: pause, resume and start set the "Player" bike's state;
/// the others load a level.
/// </summary>
public class GUIManagerUGUI : MonoBehaviour {

	public void hitGamePlayPause()
	{
		SetPlayerState(PlayerControls.GameState.Pause);
	}

	public void hitGamePlayResume()
	{
		SetPlayerState(PlayerControls.GameState.Playing);
	}

	public void hitMainMenuPlay()
	{
		SetPlayerState(PlayerControls.GameState.Playing);
	}

	public void hitGamePlayMainMenu()
	{
		Application.LoadLevel("MainMenu");
	}

	public void HitGamePlayReload()
	{
		Application.LoadLevel(Application.loadedLevelName);
	}

	private void SetPlayerState(PlayerControls.GameState state)
	{
		GameObject.Find("Player").GetComponent<PlayerControls>().CurrentGameState = state;
	}
}
