/*
 * Fills a progress sprite with meat collected toward a target and doubles a shown multiplier each
 * time the target is reached. FixedUpdate calls CalculateScaleVal every physics step, which adds
 * the change in meat since the previous step. On the first Dead state, the multiplier and the
 * count of reached targets are saved to PlayerPrefs once.
 */
using UnityEngine;

public class MeatScaleScript : MonoBehaviour {
	
	
	[SerializeField]
	private PlayerScoreUGUI playerScore;

	[SerializeField]
	private PlayerControls playerControls;

	[SerializeField]
	private UISprite scaleSprite;

	[SerializeField]
	private UILabel multiplierLbl;

	private int curNumOfMeat, prevNumOfMeat;

	public int targetNumOfMeat = 100;

	private float scaleVal = 0f;

	private int meatInTargetScale = 0;

	public int multiplier = 1;

	private int hundredsCount = 1;

	private bool allowSaveValues = true;

	// Use this for initialization
	void Start () {
		scaleSprite.fillAmount = 0;

		if(PlayerPrefs.HasKey("HundredsCount")){
			hundredsCount = PlayerPrefs.GetInt("HundredsCount");
		}else{
			hundredsCount = 1;
		}

		// The stored count is read first and then reset to 1, so the next session starts from 1
		// unless a death saves it again.
		PlayerPrefs.SetInt("HundredsCount", 1);

		multiplierLbl.text = multiplier.ToString();

	}
	

	void CalculateScaleVal(){
		meatInTargetScale += curNumOfMeat - prevNumOfMeat;

		// E.g. a target of 100 with 130 accumulated raises the count, carries 30 over and doubles
		// the multiplier; only one target is taken off per step.
		if(meatInTargetScale >= targetNumOfMeat){
			hundredsCount ++;
			meatInTargetScale -= targetNumOfMeat;
			multiplier *= 2;
			multiplierLbl.text = multiplier.ToString();
		}

		prevNumOfMeat = curNumOfMeat;

		scaleVal =  (float)meatInTargetScale/targetNumOfMeat;
		if(scaleVal <= 1f){
			scaleSprite.fillAmount = scaleVal;
		}else{
			scaleSprite.fillAmount = 1f;
		}
	}


	void FixedUpdate () {
		CalculateScaleVal();

		if(playerControls.CurrentGameState == PlayerControls.GameState.Dead && allowSaveValues){
			PlayerPrefs.SetInt("Multiplier", multiplier);
			PlayerPrefs.SetInt("HundredsCount", hundredsCount);
			allowSaveValues = false;
		}
	}
}
