/*
 * While the locations menu is open, refreshes the desert and city mode buttons every frame from
 * saved preferences. An unlocked mode shows its normal icon, keeps its press-scale effect and
 * hides its unlock button. A locked mode shows the locked icon, turns the effect off, and enables
 * its unlock button only when the saved "TotalMoney" covers the price: 25000 for desert and 45000
 * for city.
 */
using UnityEngine;

public class UnlockLevelsController : MonoBehaviour {

    [SerializeField]
    private MainMenuUIController mainMenuUIController;

    [SerializeField]
    private UIButton desertModeBtn;

    [SerializeField]
    private UIButton cityModeBtn;

    private UIButtonScale desertBtnScale;

    private UIButtonScale cityBtnScale;

    [SerializeField]
    private UIButton unlockDesertModeBtn;


    [SerializeField]
    private UIButton unlockCityModeBtn;


	void Start () {

        // Start must run before the first Update that sees the locations menu open, because Update
        // uses these cached scale components.
        desertBtnScale = desertModeBtn.GetComponent<UIButtonScale>();

        cityBtnScale = cityModeBtn.GetComponent<UIButtonScale>();

	}



    void Update()
    {
        if (mainMenuUIController.isLocationsMenuActive)
        {

            // A missing key and any value other than 1 give the same locked result; the outer else
            // branch repeats the locked path for the missing-key case.
            if (PlayerPrefs.HasKey("IsDesertUnlocked"))
            {
                
                if (PlayerPrefs.GetInt("IsDesertUnlocked") == 1)
                {
                    // The icon sprite is taken from the button's first child. The unlock button's
                    // object is deactivated, not merely disabled.
                    desertModeBtn.transform.GetChild(0).GetComponent<UISprite>().spriteName = "DesertIcon_130";
                    desertBtnScale.enabled = true;
                    NGUITools.SetActive(unlockDesertModeBtn.gameObject, false);
                }
                else
                {
                    desertModeBtn.transform.GetChild(0).GetComponent<UISprite>().spriteName = "DesertIcon_130_Locked";
                    desertBtnScale.enabled = false;

                    // The price check is inclusive: exactly 25000 enables the button and 24999
                    // does not. It runs every frame, so the button follows money changes while the
                    // menu stays open.
                    if (PlayerPrefs.GetInt("TotalMoney") >= 25000)
                    {
                        unlockDesertModeBtn.isEnabled = true;
                    }
                    else
                    {
                        unlockDesertModeBtn.isEnabled = false;
                    }
                }
            }
            else
            {
                desertModeBtn.transform.GetChild(0).GetComponent<UISprite>().spriteName = "DesertIcon_130_Locked";
                desertBtnScale.enabled = false;

                if (PlayerPrefs.GetInt("TotalMoney") >= 25000)
                {
                    unlockDesertModeBtn.isEnabled = true;
                }
                else
                {
                    unlockDesertModeBtn.isEnabled = false;
                }
            }





            if (PlayerPrefs.HasKey("IsCityUnlocked"))
            {
               
                if (PlayerPrefs.GetInt("IsCityUnlocked") == 1)
                {
                    cityModeBtn.transform.GetChild(0).GetComponent<UISprite>().spriteName = "CityIcon_130";
                    cityBtnScale.enabled = true;
                    NGUITools.SetActive(unlockCityModeBtn.gameObject, false);
                }
                else
                {
                    cityModeBtn.transform.GetChild(0).GetComponent<UISprite>().spriteName = "CityIcon_130_Locked";
                    cityBtnScale.enabled = false;

                    // The city button follows the same rules with a 45000 threshold; for example,
                    // 30000 saved leaves the city unlock button disabled.
                    if (PlayerPrefs.GetInt("TotalMoney") >= 45000)
                    {
                        unlockCityModeBtn.isEnabled = true;
                    }
                    else
                    {
                        unlockCityModeBtn.isEnabled = false;
                    }
                }


            }
            else
            {
                cityModeBtn.transform.GetChild(0).GetComponent<UISprite>().spriteName = "CityIcon_130_Locked";
                cityBtnScale.enabled = false;

                if (PlayerPrefs.GetInt("TotalMoney") >= 45000)
                {
                    unlockCityModeBtn.isEnabled = true;
                }
                else
                {
                    unlockCityModeBtn.isEnabled = false;
                }
            }

            
       }
        
    }
    
}
