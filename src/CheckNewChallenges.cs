/*
 * Checks saved progress totals against fixed tiers and announces newly reached ones with a popup.
 * CheckChallenges reads the meat, wings, crowns and distance totals from PlayerPrefs. For each
 * tier whose tick key is absent or 0 and whose threshold is met, it writes that tier's text into
 * the two labels and stores 1 for that tier and each lower tier of the same kind. The showPopup
 * flag records whether anything unlocked. If it did, the tween plays forward and HidePopup is
 * scheduled to reverse it two seconds later and clear the flag.
 */
using UnityEngine;

public class CheckNewChallenges : MonoBehaviour
{
	//Popup
	[SerializeField] private TweenPosition challengesPopupTP;
	/// <summary>
	/// Headline of the last tier unlocked in a call; the second label gets the threshold line, e.g.
	/// "5 wings collected".
	/// </summary>
	[SerializeField] private UILabel lastOpenedChallengeText1;
	[SerializeField] private UILabel lastOpenedChallengeText2;
	/// <summary>
	/// Set true by any tier that unlocks and cleared only in HidePopup, so a true value carries
	/// over into a later CheckChallenges call until the scheduled hide has run.
	/// </summary>
	bool showPopup = false;

	// Use this for initialization
	void Start ()
	{
		print("CheckNewChallenges Start");

	}

	/// <summary>
	/// Tiers in each category are checked in ascending order against the same stat, so one call can
	/// unlock several: with TotalMeat 12000 and no ticks, the 1000, 5000 and 10000 blocks all fire
	/// and the 50000 one does not. A tier is pending when its key is missing or holds 0; any other
	/// stored value counts as unlocked. Every block that fires overwrites both labels, so the block
	/// order (meat, wings, crowns, run) decides which text the popup ends up showing.
	/// </summary>
	public void CheckChallenges()
	{
		//anyTime meatcollect challenges completed

		//1000
		if (!PlayerPrefs.HasKey("COLLECT_1000_MEAT_CHALLENGETICK") || 
			PlayerPrefs.GetInt("COLLECT_1000_MEAT_CHALLENGETICK") == 0) 
		{
			// PlayerPrefs.GetInt returns 0 for a missing key, so with no TotalMeat saved this and
			// every higher meat threshold stays unmet.
			if (PlayerPrefs.GetInt("TotalMeat") >= 1000) 
			{
				// Only flags the popup; nothing is shown until the end of the method, after all
				// categories have been checked.
				showPopup = true;

				// Any later block that fires in the same call replaces these texts.
				lastOpenedChallengeText1.text = "You're so meaty!";
				lastOpenedChallengeText2.text = "1.000 meat collected";

				// Storing 1 makes the outer check false on every later call, so this tier fires at
				// most once while the key stays stored.
				PlayerPrefs.SetInt("COLLECT_1000_MEAT_CHALLENGETICK", 1);
			}
		}

		//5000
		if (!PlayerPrefs.HasKey("COLLECT_5000_MEAT_CHALLENGETICK") || 
			PlayerPrefs.GetInt("COLLECT_5000_MEAT_CHALLENGETICK") == 0) 
		{
			if (PlayerPrefs.GetInt("TotalMeat") >= 5000) 
			{
				showPopup = true;

				lastOpenedChallengeText1.text = "You really like your meat!";
				lastOpenedChallengeText2.text = "5.000 meat collected";

				// Each tier also writes 1 to every lower tier of its category, keeping the rule
				// that a ticked tier implies all lower ones are ticked.
				PlayerPrefs.SetInt("COLLECT_1000_MEAT_CHALLENGETICK", 1);
				PlayerPrefs.SetInt("COLLECT_5000_MEAT_CHALLENGETICK", 1);
			}
		}

		//10000
		if (!PlayerPrefs.HasKey("COLLECT_10000_MEAT_CHALLENGETICK") || 
			PlayerPrefs.GetInt("COLLECT_10000_MEAT_CHALLENGETICK") == 0) 
		{
			// Traced with TotalMeat 12000: the 1000 and 5000 blocks have already fired above, this
			// one fires too and its text is the last meat text written.
			if (PlayerPrefs.GetInt("TotalMeat") >= 10000) 
			{
				showPopup = true;

				lastOpenedChallengeText1.text = "Meat is meat and a lion must eat";
				lastOpenedChallengeText2.text = "10.000 meat collected";

				PlayerPrefs.SetInt("COLLECT_1000_MEAT_CHALLENGETICK", 1);
				PlayerPrefs.SetInt("COLLECT_5000_MEAT_CHALLENGETICK", 1);
				PlayerPrefs.SetInt("COLLECT_10000_MEAT_CHALLENGETICK", 1);
			}
		}

		//50000
		if (!PlayerPrefs.HasKey("COLLECT_50000_MEAT_CHALLENGETICK") || 
			PlayerPrefs.GetInt("COLLECT_50000_MEAT_CHALLENGETICK") == 0) 
		{
			if (PlayerPrefs.GetInt("TotalMeat") >= 50000) 
			{
				showPopup = true;

				lastOpenedChallengeText1.text = "Meat-eater";
				lastOpenedChallengeText2.text = "50.000 meat collected";

				PlayerPrefs.SetInt("COLLECT_1000_MEAT_CHALLENGETICK", 1);
				PlayerPrefs.SetInt("COLLECT_5000_MEAT_CHALLENGETICK", 1);
				PlayerPrefs.SetInt("COLLECT_10000_MEAT_CHALLENGETICK", 1);
				PlayerPrefs.SetInt("COLLECT_50000_MEAT_CHALLENGETICK", 1);
			}
		}

		//100000
		if (!PlayerPrefs.HasKey("COLLECT_100000_MEAT_CHALLENGETICK") || 
			PlayerPrefs.GetInt("COLLECT_100000_MEAT_CHALLENGETICK") == 0) 
		{
			if (PlayerPrefs.GetInt("TotalMeat") >= 100000) 
			{
				showPopup = true;

				lastOpenedChallengeText1.text = "You really like your meat, huh?";
				lastOpenedChallengeText2.text = "100.000 meat collected";

				PlayerPrefs.SetInt("COLLECT_1000_MEAT_CHALLENGETICK", 1);
				PlayerPrefs.SetInt("COLLECT_5000_MEAT_CHALLENGETICK", 1);
				PlayerPrefs.SetInt("COLLECT_10000_MEAT_CHALLENGETICK", 1);
				PlayerPrefs.SetInt("COLLECT_50000_MEAT_CHALLENGETICK", 1);
				PlayerPrefs.SetInt("COLLECT_100000_MEAT_CHALLENGETICK", 1);
			}
		}

		//1000000
		if (!PlayerPrefs.HasKey("COLLECT_1000000_MEAT_CHALLENGETICK") || 
			PlayerPrefs.GetInt("COLLECT_1000000_MEAT_CHALLENGETICK") == 0) 
		{
			if (PlayerPrefs.GetInt("TotalMeat") >= 1000000) 
			{
				showPopup = true;

				lastOpenedChallengeText1.text = "You carnivore you";
				lastOpenedChallengeText2.text = "1.000.000 meat collected";

				PlayerPrefs.SetInt("COLLECT_1000_MEAT_CHALLENGETICK", 1);
				PlayerPrefs.SetInt("COLLECT_5000_MEAT_CHALLENGETICK", 1);
				PlayerPrefs.SetInt("COLLECT_10000_MEAT_CHALLENGETICK", 1);
				PlayerPrefs.SetInt("COLLECT_50000_MEAT_CHALLENGETICK", 1);
				PlayerPrefs.SetInt("COLLECT_100000_MEAT_CHALLENGETICK", 1);
				PlayerPrefs.SetInt("COLLECT_1000000_MEAT_CHALLENGETICK", 1);
			}
		}















		//anyTime wingcollect challenges completed

		//5
		if (!PlayerPrefs.HasKey("COLLECT_5_WINGS_CHALLENGETICK") || 
			PlayerPrefs.GetInt("COLLECT_5_WINGS_CHALLENGETICK") == 0) 
		{
			// Wing tiers compare against SavedWingsAttempts, a stored count separate from the meat
			// total; a missing key again reads as 0.
			if (PlayerPrefs.GetInt("SavedWingsAttempts") >= 5) 
			{
				showPopup = true;

				lastOpenedChallengeText1.text = "It's a bird, its a plane, no it's just a lion with wings";
				lastOpenedChallengeText2.text = "5 wings collected";

				PlayerPrefs.SetInt("COLLECT_5_WINGS_CHALLENGETICK", 1);
			}
		}

		//10
		if (!PlayerPrefs.HasKey("COLLECT_10_WINGS_CHALLENGETICK") || 
			PlayerPrefs.GetInt("COLLECT_10_WINGS_CHALLENGETICK") == 0) 
		{
			if (PlayerPrefs.GetInt("SavedWingsAttempts") >= 10) 
			{
				showPopup = true;

				lastOpenedChallengeText1.text = "Who needs pigs to fly when a lion can";
				lastOpenedChallengeText2.text = "10 wings collected";

				// Same cascade as the meat tiers: reaching 10 wings also ticks the 5-wing tier.
				PlayerPrefs.SetInt("COLLECT_5_WINGS_CHALLENGETICK", 1);
				PlayerPrefs.SetInt("COLLECT_10_WINGS_CHALLENGETICK", 1);
			}
		}

		//15
		if (!PlayerPrefs.HasKey("COLLECT_15_WINGS_CHALLENGETICK") || 
			PlayerPrefs.GetInt("COLLECT_15_WINGS_CHALLENGETICK") == 0) 
		{
			if (PlayerPrefs.GetInt("SavedWingsAttempts") >= 15) 
			{
				showPopup = true;

				lastOpenedChallengeText1.text = "Up up and away";
				lastOpenedChallengeText2.text = "15 wings collected";

				PlayerPrefs.SetInt("COLLECT_5_WINGS_CHALLENGETICK", 1);
				PlayerPrefs.SetInt("COLLECT_10_WINGS_CHALLENGETICK", 1);
				PlayerPrefs.SetInt("COLLECT_15_WINGS_CHALLENGETICK", 1);
			}
		}

		//20
		if (!PlayerPrefs.HasKey("COLLECT_20_WINGS_CHALLENGETICK") || 
			PlayerPrefs.GetInt("COLLECT_20_WINGS_CHALLENGETICK") == 0) 
		{
			if (PlayerPrefs.GetInt("SavedWingsAttempts") >= 20) 
			{
				showPopup = true;

				lastOpenedChallengeText1.text = "You so fly";
				lastOpenedChallengeText2.text = "20 wings collected";

				PlayerPrefs.SetInt("COLLECT_5_WINGS_CHALLENGETICK", 1);
				PlayerPrefs.SetInt("COLLECT_10_WINGS_CHALLENGETICK", 1);
				PlayerPrefs.SetInt("COLLECT_15_WINGS_CHALLENGETICK", 1);
				PlayerPrefs.SetInt("COLLECT_20_WINGS_CHALLENGETICK", 1);
			}
		}

		//25
		if (!PlayerPrefs.HasKey("COLLECT_25_WINGS_CHALLENGETICK") || 
			PlayerPrefs.GetInt("COLLECT_25_WINGS_CHALLENGETICK") == 0) 
		{
			if (PlayerPrefs.GetInt("SavedWingsAttempts") >= 25) 
			{
				showPopup = true;

				lastOpenedChallengeText1.text = "Bye bye birdy hello lion";
				lastOpenedChallengeText2.text = "25 wings collected";

				PlayerPrefs.SetInt("COLLECT_5_WINGS_CHALLENGETICK", 1);
				PlayerPrefs.SetInt("COLLECT_10_WINGS_CHALLENGETICK", 1);
				PlayerPrefs.SetInt("COLLECT_15_WINGS_CHALLENGETICK", 1);
				PlayerPrefs.SetInt("COLLECT_20_WINGS_CHALLENGETICK", 1);
				PlayerPrefs.SetInt("COLLECT_25_WINGS_CHALLENGETICK", 1);
			}
		}






		//anytime crowncollect challenges

		//5
		if (!PlayerPrefs.HasKey("COLLECT_5_CROWNS_CHALLENGETICK") || 
			PlayerPrefs.GetInt("COLLECT_5_CROWNS_CHALLENGETICK") == 0) 
		{
			// Crown tiers use SavedCrownAttempts in steps of 5 up to 25, with the same tick and
			// cascade pattern.
			if (PlayerPrefs.GetInt("SavedCrownAttempts") >= 5) 
			{
				showPopup = true;

				lastOpenedChallengeText1.text = "Basher";
				lastOpenedChallengeText2.text = "5 crowns collected";

				PlayerPrefs.SetInt("COLLECT_5_CROWNS_CHALLENGETICK", 1);
			}
		}

		//10
		if (!PlayerPrefs.HasKey("COLLECT_10_CROWNS_CHALLENGETICK") || 
			PlayerPrefs.GetInt("COLLECT_10_CROWNS_CHALLENGETICK") == 0) 
		{
			if (PlayerPrefs.GetInt("SavedCrownAttempts") >= 10) 
			{
				showPopup = true;

				lastOpenedChallengeText1.text = "Who gonna stop me huh?";
				lastOpenedChallengeText2.text = "10 crowns collected";

				PlayerPrefs.SetInt("COLLECT_5_CROWNS_CHALLENGETICK", 1);
				PlayerPrefs.SetInt("COLLECT_10_CROWNS_CHALLENGETICK", 1);
			}
		}

		//15
		if (!PlayerPrefs.HasKey("COLLECT_15_CROWNS_CHALLENGETICK") || 
			PlayerPrefs.GetInt("COLLECT_15_CROWNS_CHALLENGETICK") == 0) 
		{
			if (PlayerPrefs.GetInt("SavedCrownAttempts") >= 15) 
			{
				showPopup = true;

				lastOpenedChallengeText1.text = "Bulldozers";
				lastOpenedChallengeText2.text = "15 crowns collected";

				PlayerPrefs.SetInt("COLLECT_5_CROWNS_CHALLENGETICK", 1);
				PlayerPrefs.SetInt("COLLECT_10_CROWNS_CHALLENGETICK", 1);
				PlayerPrefs.SetInt("COLLECT_15_CROWNS_CHALLENGETICK", 1);
			}
		}

		//20
		if (!PlayerPrefs.HasKey("COLLECT_20_CROWNS_CHALLENGETICK") || 
			PlayerPrefs.GetInt("COLLECT_20_CROWNS_CHALLENGETICK") == 0) 
		{
			if (PlayerPrefs.GetInt("SavedCrownAttempts") >= 20) 
			{
				showPopup = true;

				lastOpenedChallengeText1.text = "Smashed";
				lastOpenedChallengeText2.text = "20 crowns collected";

				PlayerPrefs.SetInt("COLLECT_5_CROWNS_CHALLENGETICK", 1);
				PlayerPrefs.SetInt("COLLECT_10_CROWNS_CHALLENGETICK", 1);
				PlayerPrefs.SetInt("COLLECT_15_CROWNS_CHALLENGETICK", 1);
				PlayerPrefs.SetInt("COLLECT_20_CROWNS_CHALLENGETICK", 1);
			}
		}

		//25
		if (!PlayerPrefs.HasKey("COLLECT_25_CROWNS_CHALLENGETICK") || 
			PlayerPrefs.GetInt("COLLECT_25_CROWNS_CHALLENGETICK") == 0) 
		{
			if (PlayerPrefs.GetInt("SavedCrownAttempts") >= 25) 
			{
				showPopup = true;

				lastOpenedChallengeText1.text = "You're royalty!";
				lastOpenedChallengeText2.text = "25 crowns collected";

				PlayerPrefs.SetInt("COLLECT_5_CROWNS_CHALLENGETICK", 1);
				PlayerPrefs.SetInt("COLLECT_10_CROWNS_CHALLENGETICK", 1);
				PlayerPrefs.SetInt("COLLECT_15_CROWNS_CHALLENGETICK", 1);
				PlayerPrefs.SetInt("COLLECT_20_CROWNS_CHALLENGETICK", 1);
				PlayerPrefs.SetInt("COLLECT_25_CROWNS_CHALLENGETICK", 1);
			}
		}









		//run challenge
		//RUN_1000_METERS_CHALLENGETICK

		//1000
		if (!PlayerPrefs.HasKey("RUN_1000_METERS_CHALLENGETICK") || 
			PlayerPrefs.GetInt("RUN_1000_METERS_CHALLENGETICK") == 0) 
		{
			// Distance is stored as a float and floored before comparing, so 999.9 meters becomes
			// 999 and does not unlock this tier; a missing key reads as 0.
			if (Mathf.FloorToInt(PlayerPrefs.GetFloat("Distance")) >= 1000) 
			{
				showPopup = true;

				lastOpenedChallengeText1.text = "Run forest run!";
				lastOpenedChallengeText2.text = "1.000 meters run";

				// Run ticks use their own RUN_..._METERS keys, independent of the meat keys even
				// though the thresholds are the same numbers.
				PlayerPrefs.SetInt("RUN_1000_METERS_CHALLENGETICK", 1);
			}
		}

		//5000
		if (!PlayerPrefs.HasKey("RUN_5000_METERS_CHALLENGETICK") || 
			PlayerPrefs.GetInt("RUN_5000_METERS_CHALLENGETICK") == 0) 
		{
			if (Mathf.FloorToInt(PlayerPrefs.GetFloat("Distance")) >= 5000) 
			{
				showPopup = true;

				lastOpenedChallengeText1.text = "Now that's a fast cat";
				lastOpenedChallengeText2.text = "5.000 meters run";

				PlayerPrefs.SetInt("RUN_1000_METERS_CHALLENGETICK", 1);
				PlayerPrefs.SetInt("RUN_5000_METERS_CHALLENGETICK", 1);
			}
		}

		//10000
		if (!PlayerPrefs.HasKey("RUN_10000_METERS_CHALLENGETICK") || 
			PlayerPrefs.GetInt("RUN_10000_METERS_CHALLENGETICK") == 0) 
		{
			if (Mathf.FloorToInt(PlayerPrefs.GetFloat("Distance")) >= 10000) 
			{
				showPopup = true;

				lastOpenedChallengeText1.text = "Meow more like we out";
				lastOpenedChallengeText2.text = "10.000 meters run";

				PlayerPrefs.SetInt("RUN_1000_METERS_CHALLENGETICK", 1);
				PlayerPrefs.SetInt("RUN_5000_METERS_CHALLENGETICK", 1);
				PlayerPrefs.SetInt("RUN_10000_METERS_CHALLENGETICK", 1);
			}
		}

		//50000
		if (!PlayerPrefs.HasKey("RUN_50000_METERS_CHALLENGETICK") || 
			PlayerPrefs.GetInt("RUN_50000_METERS_CHALLENGETICK") == 0) 
		{
			if (Mathf.FloorToInt(PlayerPrefs.GetFloat("Distance")) >= 50000) 
			{
				showPopup = true;

				lastOpenedChallengeText1.text = "Faster than a speeding bullet";
				lastOpenedChallengeText2.text = "50.000 meters run";

				PlayerPrefs.SetInt("RUN_1000_METERS_CHALLENGETICK", 1);
				PlayerPrefs.SetInt("RUN_5000_METERS_CHALLENGETICK", 1);
				PlayerPrefs.SetInt("RUN_10000_METERS_CHALLENGETICK", 1);
				PlayerPrefs.SetInt("RUN_50000_METERS_CHALLENGETICK", 1);
			}
		}

		//100000
		if (!PlayerPrefs.HasKey("RUN_100000_METERS_CHALLENGETICK") || 
			PlayerPrefs.GetInt("RUN_100000_METERS_CHALLENGETICK") == 0) 
		{
			if (Mathf.FloorToInt(PlayerPrefs.GetFloat("Distance")) >= 100000) 
			{
				showPopup = true;

				lastOpenedChallengeText1.text = "Cheetah who";
				lastOpenedChallengeText2.text = "100.000 meters run";

				PlayerPrefs.SetInt("RUN_1000_METERS_CHALLENGETICK", 1);
				PlayerPrefs.SetInt("RUN_5000_METERS_CHALLENGETICK", 1);
				PlayerPrefs.SetInt("RUN_10000_METERS_CHALLENGETICK", 1);
				PlayerPrefs.SetInt("RUN_50000_METERS_CHALLENGETICK", 1);
				PlayerPrefs.SetInt("RUN_100000_METERS_CHALLENGETICK", 1);
			}
		}

		//1000000
		if (!PlayerPrefs.HasKey("RUN_1000000_METERS_CHALLENGETICK") || 
			PlayerPrefs.GetInt("RUN_1000000_METERS_CHALLENGETICK") == 0) 
		{
			// Top run tier; when it fires, all six run keys end up set to 1.
			if (Mathf.FloorToInt(PlayerPrefs.GetFloat("Distance")) >= 1000000) 
			{
				showPopup = true;

				lastOpenedChallengeText1.text = "Fastest cat in the world";
				lastOpenedChallengeText2.text = "1.000.000 meters run";

				PlayerPrefs.SetInt("RUN_1000_METERS_CHALLENGETICK", 1);
				PlayerPrefs.SetInt("RUN_5000_METERS_CHALLENGETICK", 1);
				PlayerPrefs.SetInt("RUN_10000_METERS_CHALLENGETICK", 1);
				PlayerPrefs.SetInt("RUN_50000_METERS_CHALLENGETICK", 1);
				PlayerPrefs.SetInt("RUN_100000_METERS_CHALLENGETICK", 1);
				PlayerPrefs.SetInt("RUN_1000000_METERS_CHALLENGETICK", 1);
			}
		}






		//Showing the Popup
		if (showPopup) 
		{
			// Plays once however many tiers unlocked in this call; the labels hold only the last
			// one written.
			challengesPopupTP.PlayForward();

			// HidePopup is looked up by its name string, so renaming that method without updating
			// this string gives no compile error and the popup is not hidden.
			Invoke("HidePopup", 2f);
		}
	}


	/// <summary>
	/// Runs two seconds after the popup was shown. It reverses the tween and clears the flag, so a
	/// later call shows the popup only if a new tier unlocks.
	/// </summary>
	void HidePopup()
	{
		challengesPopupTP.PlayReverse();
		showPopup = false;
	}




}
