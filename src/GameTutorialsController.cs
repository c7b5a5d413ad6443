/*
 * Shows a tutorial panel until the player opts out; Awake hides it whenever AllowShowTutorial
 * exists, whatever its value. Ignore only unlocks AllowPlayJungle and fades, so the panel returns
 * next launch. Don't-show ticks the box, waits 0.7 s, saves both keys and fades, and the fade's
 * end hides the panel.
 */
using UnityEngine;

public class GameTutorialsController : MonoBehaviour {

	[SerializeField]
	UIButton ignoreBtn;
	[SerializeField]
	UIButton dontShowBtn;
	[SerializeField]
	TweenColor bgTC;
	[SerializeField]
	GameObject checkSprite;
	

	void Awake () {
		if(!PlayerPrefs.HasKey ("AllowShowTutorial"))
		{
			gameObject.SetActive (true);
		}
		else
		{
			gameObject.SetActive (false);
		}
	}

	void Start ()
	{
		EventDelegate.Add(ignoreBtn.onClick, IgnoreButton);
		EventDelegate.Add(dontShowBtn.onClick, DontShowButton);

		EventDelegate.Add(bgTC.onFinished, DiactivateTutorial);
	}

	public void DiactivateTutorial()
	{
		gameObject.SetActive (false);
	}

	public void IgnoreButton()
	{
		bgTC.PlayForward();
		PlayerPrefs.SetInt("AllowPlayJungle", 1);
	}

	public void DontShowButton()
	{
		NGUITools.SetActive (checkSprite, true);
		Invoke ("BG_TC", 0.7f);
	}

	void BG_TC()
	{
		PlayerPrefs.SetInt("AllowShowTutorial", 1);
		PlayerPrefs.SetInt("AllowPlayJungle", 1);
		bgTC.PlayForward();
	}
}
