/*
 * Relays gameplay UI button presses to the GameUIController on the object named GUI_CONTROLLER,
 * adding the PlayerPrefs resets and money saving that some buttons need. Every handler uses the
 * reference cached in Start, so none of them works before Start has run.
 */
using UnityEngine;

public class GameUIBtnsScript : MonoBehaviour {

	private GameUIController UI_CONTROLLER;

	// Use this for initialization
	void Start () {
		UI_CONTROLLER = GameObject.Find ("GUI_CONTROLLER").GetComponent<GameUIController>();
	}

	public void ResumeBtn()
	{
		UI_CONTROLLER.PauseBtnOff ();
	}

	public void PauseBtn()
	{
		UI_CONTROLLER.PauseBtnOn ();
	}

	/// <summary>
	/// Clears the five per-run stats before reloading so the new run starts from zero; unlike the
	/// game-over version, it does not save earned money.
	/// </summary>
	public void ReloadBtn()
	{
		PlayerPrefs.SetInt ("CurScore", 0);
		PlayerPrefs.SetFloat ("Distance", 0);
		PlayerPrefs.SetFloat ("OppositeDirTime", 0);
		PlayerPrefs.SetInt ("CloseOvertakes", 0);
		PlayerPrefs.SetFloat ("PolicePursuitTime", 0);


		UI_CONTROLLER.ReloadButton();
		UI_CONTROLLER.StartLvlPreloader ();
	}

	public void PlayAgainFromGameOverBtn()
	{
		PlayerPrefs.SetInt ("CurScore", 0);
		PlayerPrefs.SetFloat ("Distance", 0);
		PlayerPrefs.SetFloat ("OppositeDirTime", 0);
		PlayerPrefs.SetInt ("CloseOvertakes", 0);
		PlayerPrefs.SetFloat ("PolicePursuitTime", 0);

		UI_CONTROLLER.ReloadButton();
		UI_CONTROLLER.StartLvlPreloader ();
		UI_CONTROLLER.SaveEarnedMoney ();
	}

	public void MainMenuBtn()
	{
		UI_CONTROLLER.BackToMainMenuBtn ();
	}

	public void ShowBackToMainMenuPopupBtn()
	{
		UI_CONTROLLER.ShowBackToMainMenuPopupBtn ();
	}

	public void BackToMainMenuPopupYesBtn()
	{
		UI_CONTROLLER.BackToMainMenuPopupYesBtn ();
	}

	public void BackToMainMenuPopupNoBtn()
	{
		UI_CONTROLLER.BackToMainMenuPopupNoBtn ();
	}

	public void GoToMainMenuFromGameOverBtn()
	{
		UI_CONTROLLER.BackToMainMenuBtn ();
		UI_CONTROLLER.SaveEarnedMoney ();
	}

	public void StartGameBtn()
	{
		UI_CONTROLLER.StartGameBtn ();
		UI_CONTROLLER.SetActivePauseBtn ();
		// Hides this button's own object once the game starts, so it cannot be pressed twice.
		NGUITools.SetActive (this.gameObject, false);
	}

	/// <summary>
	/// Stores AllowShowStoreScreen as 1 and saves money before leaving, so both are written before
	/// the menu switch begins.
	/// </summary>
	public void GoToStoreBtn()
	{
		PlayerPrefs.SetInt ("AllowShowStoreScreen", 1);
		UI_CONTROLLER.SaveEarnedMoney ();
		MainMenuBtn ();
	}

	public void SaveMeMoneyButton()
	{
		UI_CONTROLLER.SaveMeMoneyButton ();
	}

	public void SaveMeFreeButton()
	{
		UI_CONTROLLER.SaveMeFreeButton ();
	}

	public void ShowLeaderboard(){
		GameObject.Find ("my_GooglePlayServices").GetComponent<my_GooglePlayServices> ().ShowLeaderBoard ();
	}

	public void ShareBtn() {
		UI_CONTROLLER.ShareImage ();
	}
}
