/*
 * Shows or hides a row of tick objects for fixed-target challenges: six meat totals, five wing
 * counts, five crown counts and six running distances, each driven by a flag kept in PlayerPrefs.
 * Each tick has a serialized GameObject field and a PlayerPrefs key spelled the same as that
 * field. Start reads all twenty-two keys once, in field order, so a flag written while this object
 * is already running only shows up when Start runs again on a new instance. Nothing here writes
 * the flags. The same 1 / not-1 rule applies to every tick, and each tick is decided on its own
 * without looking at lower tiers.
 */
using UnityEngine;

public class ChallengesController : MonoBehaviour {

	/// <summary>
	/// Renaming one of these fields drops its Inspector assignment; the key literals read in Start
	/// are separate strings and do not follow the rename.
	/// </summary>
	[SerializeField]
	GameObject COLLECT_1000_MEAT_CHALLENGETICK;
	[SerializeField]
	GameObject COLLECT_5000_MEAT_CHALLENGETICK;
	[SerializeField]
	GameObject COLLECT_10000_MEAT_CHALLENGETICK;
	[SerializeField]
	GameObject COLLECT_50000_MEAT_CHALLENGETICK;
	[SerializeField]
	GameObject COLLECT_100000_MEAT_CHALLENGETICK;
	[SerializeField]
	GameObject COLLECT_1000000_MEAT_CHALLENGETICK;

	/// <summary>
	/// Wing and crown ticks each step from 5 to 25 in fives, while the meat and meter ticks share
	/// six targets from 1000 up to 1000000.
	/// </summary>
	[SerializeField]
	GameObject COLLECT_5_WINGS_CHALLENGETICK;
	[SerializeField]
	GameObject COLLECT_10_WINGS_CHALLENGETICK;
	[SerializeField]
	GameObject COLLECT_15_WINGS_CHALLENGETICK;
	[SerializeField]
	GameObject COLLECT_20_WINGS_CHALLENGETICK;
	[SerializeField]
	GameObject COLLECT_25_WINGS_CHALLENGETICK;

	[SerializeField]
	GameObject COLLECT_5_CROWNS_CHALLENGETICK;
	[SerializeField]
	GameObject COLLECT_10_CROWNS_CHALLENGETICK;
	[SerializeField]
	GameObject COLLECT_15_CROWNS_CHALLENGETICK;
	[SerializeField]
	GameObject COLLECT_20_CROWNS_CHALLENGETICK;
	[SerializeField]
	GameObject COLLECT_25_CROWNS_CHALLENGETICK;

	[SerializeField]
	GameObject RUN_1000_METERS_CHALLENGETICK;
	[SerializeField]
	GameObject RUN_5000_METERS_CHALLENGETICK;
	[SerializeField]
	GameObject RUN_10000_METERS_CHALLENGETICK;
	[SerializeField]
	GameObject RUN_50000_METERS_CHALLENGETICK;
	[SerializeField]
	GameObject RUN_100000_METERS_CHALLENGETICK;
	[SerializeField]
	GameObject RUN_1000000_METERS_CHALLENGETICK;

	/// <summary>
	/// Runs once per instance before its first frame, so the ticks reflect the saved flags only as
	/// they were at that moment.
	/// </summary>
	void Start () {
		// HasKey guards the read, but GetInt on a missing key returns 0 anyway, so the missing-key
		// and stored-0 paths both end with the tick hidden.
		if (PlayerPrefs.HasKey("COLLECT_1000_MEAT_CHALLENGETICK"))
		{
			// Only an exact 1 shows the tick: a stored 0, 2 or -1 all hide it, so whatever records
			// the challenge must write 1.
			if (PlayerPrefs.GetInt("COLLECT_1000_MEAT_CHALLENGETICK") == 1)
			{
				NGUITools.SetActive(COLLECT_1000_MEAT_CHALLENGETICK, true);
			}
			else
			{
				NGUITools.SetActive(COLLECT_1000_MEAT_CHALLENGETICK, false);
			}
		}
		else
		{
			// Setting the tick inactive explicitly, rather than leaving it alone, overrides a tick
			// that was left active in the scene.
			NGUITools.SetActive(COLLECT_1000_MEAT_CHALLENGETICK, false);
		}

		// Checked on its own: a stored 1 here shows the 5000 tick even when the 1000 key is
		// missing.
		if (PlayerPrefs.HasKey("COLLECT_5000_MEAT_CHALLENGETICK"))
		{
			if (PlayerPrefs.GetInt("COLLECT_5000_MEAT_CHALLENGETICK") == 1)
			{
				NGUITools.SetActive(COLLECT_5000_MEAT_CHALLENGETICK, true);
			}
			else
			{
				NGUITools.SetActive(COLLECT_5000_MEAT_CHALLENGETICK, false);
			}
		}
		else
		{
			NGUITools.SetActive(COLLECT_5000_MEAT_CHALLENGETICK, false);
		}

		// Same three outcomes as above: 1 shows, any other stored value hides, no key hides.
		if (PlayerPrefs.HasKey("COLLECT_10000_MEAT_CHALLENGETICK"))
		{
			if (PlayerPrefs.GetInt("COLLECT_10000_MEAT_CHALLENGETICK") == 1)
			{
				NGUITools.SetActive(COLLECT_10000_MEAT_CHALLENGETICK, true);
			}
			else
			{
				NGUITools.SetActive(COLLECT_10000_MEAT_CHALLENGETICK, false);
			}
		}
		else
		{
			NGUITools.SetActive(COLLECT_10000_MEAT_CHALLENGETICK, false);
		}

		// Example: a key holding 1 gives active; holding 0 gives inactive through the inner else;
		// never stored gives inactive through the outer else.
		if (PlayerPrefs.HasKey("COLLECT_50000_MEAT_CHALLENGETICK"))
		{
			if (PlayerPrefs.GetInt("COLLECT_50000_MEAT_CHALLENGETICK") == 1)
			{
				NGUITools.SetActive(COLLECT_50000_MEAT_CHALLENGETICK, true);
			}
			else
			{
				NGUITools.SetActive(COLLECT_50000_MEAT_CHALLENGETICK, false);
			}
		}
		else
		{
			NGUITools.SetActive(COLLECT_50000_MEAT_CHALLENGETICK, false);
		}

		if (PlayerPrefs.HasKey("COLLECT_100000_MEAT_CHALLENGETICK"))
		{
			if (PlayerPrefs.GetInt("COLLECT_100000_MEAT_CHALLENGETICK") == 1)
			{
				NGUITools.SetActive(COLLECT_100000_MEAT_CHALLENGETICK, true);
			}
			else
			{
				NGUITools.SetActive(COLLECT_100000_MEAT_CHALLENGETICK, false);
			}
		}
		else
		{
			NGUITools.SetActive(COLLECT_100000_MEAT_CHALLENGETICK, false);
		}

		// Highest meat tier; the stored value is a flag, not a total, so no comparison against a
		// meat count happens here.
		if (PlayerPrefs.HasKey("COLLECT_1000000_MEAT_CHALLENGETICK"))
		{
			if (PlayerPrefs.GetInt("COLLECT_1000000_MEAT_CHALLENGETICK") == 1)
			{
				NGUITools.SetActive(COLLECT_1000000_MEAT_CHALLENGETICK, true);
			}
			else
			{
				NGUITools.SetActive(COLLECT_1000000_MEAT_CHALLENGETICK, false);
			}
		}
		else
		{
			NGUITools.SetActive(COLLECT_1000000_MEAT_CHALLENGETICK, false);
		}

		// Wing ticks start here; keys are case-sensitive strings that must match exactly what the
		// writer stores.
		if (PlayerPrefs.HasKey("COLLECT_5_WINGS_CHALLENGETICK"))
		{
			if (PlayerPrefs.GetInt("COLLECT_5_WINGS_CHALLENGETICK") == 1)
			{
				NGUITools.SetActive(COLLECT_5_WINGS_CHALLENGETICK, true);
			}
			else
			{
				NGUITools.SetActive(COLLECT_5_WINGS_CHALLENGETICK, false);
			}
		}
		else
		{
			NGUITools.SetActive(COLLECT_5_WINGS_CHALLENGETICK, false);
		}

		if (PlayerPrefs.HasKey("COLLECT_10_WINGS_CHALLENGETICK"))
		{
			if (PlayerPrefs.GetInt("COLLECT_10_WINGS_CHALLENGETICK") == 1)
			{
				NGUITools.SetActive(COLLECT_10_WINGS_CHALLENGETICK, true);
			}
			else
			{
				NGUITools.SetActive(COLLECT_10_WINGS_CHALLENGETICK, false);
			}
		}
		else
		{
			NGUITools.SetActive(COLLECT_10_WINGS_CHALLENGETICK, false);
		}

		// Middle wing tier; like every block, the outcome depends on this key alone.
		if (PlayerPrefs.HasKey("COLLECT_15_WINGS_CHALLENGETICK"))
		{
			if (PlayerPrefs.GetInt("COLLECT_15_WINGS_CHALLENGETICK") == 1)
			{
				NGUITools.SetActive(COLLECT_15_WINGS_CHALLENGETICK, true);
			}
			else
			{
				NGUITools.SetActive(COLLECT_15_WINGS_CHALLENGETICK, false);
			}
		}
		else
		{
			NGUITools.SetActive(COLLECT_15_WINGS_CHALLENGETICK, false);
		}

		if (PlayerPrefs.HasKey("COLLECT_20_WINGS_CHALLENGETICK"))
		{
			if (PlayerPrefs.GetInt("COLLECT_20_WINGS_CHALLENGETICK") == 1)
			{
				NGUITools.SetActive(COLLECT_20_WINGS_CHALLENGETICK, true);
			}
			else
			{
				NGUITools.SetActive(COLLECT_20_WINGS_CHALLENGETICK, false);
			}
		}
		else
		{
			NGUITools.SetActive(COLLECT_20_WINGS_CHALLENGETICK, false);
		}

		// Last wing tier, decided the same way regardless of the four below it.
		if (PlayerPrefs.HasKey("COLLECT_25_WINGS_CHALLENGETICK"))
		{
			if (PlayerPrefs.GetInt("COLLECT_25_WINGS_CHALLENGETICK") == 1)
			{
				NGUITools.SetActive(COLLECT_25_WINGS_CHALLENGETICK, true);
			}
			else
			{
				NGUITools.SetActive(COLLECT_25_WINGS_CHALLENGETICK, false);
			}
		}
		else
		{
			NGUITools.SetActive(COLLECT_25_WINGS_CHALLENGETICK, false);
		}

		// Crown ticks start here; a crown flag says nothing about the wing ticks, because each key
		// is read separately.
		if (PlayerPrefs.HasKey("COLLECT_5_CROWNS_CHALLENGETICK"))
		{
			if (PlayerPrefs.GetInt("COLLECT_5_CROWNS_CHALLENGETICK") == 1)
			{
				NGUITools.SetActive(COLLECT_5_CROWNS_CHALLENGETICK, true);
			}
			else
			{
				NGUITools.SetActive(COLLECT_5_CROWNS_CHALLENGETICK, false);
			}
		}
		else
		{
			NGUITools.SetActive(COLLECT_5_CROWNS_CHALLENGETICK, false);
		}

		if (PlayerPrefs.HasKey("COLLECT_10_CROWNS_CHALLENGETICK"))
		{
			if (PlayerPrefs.GetInt("COLLECT_10_CROWNS_CHALLENGETICK") == 1)
			{
				NGUITools.SetActive(COLLECT_10_CROWNS_CHALLENGETICK, true);
			}
			else
			{
				NGUITools.SetActive(COLLECT_10_CROWNS_CHALLENGETICK, false);
			}
		}
		else
		{
			NGUITools.SetActive(COLLECT_10_CROWNS_CHALLENGETICK, false);
		}

		// An inner else and an outer else both hide the tick, so only the 1 branch differs between
		// blocks.
		if (PlayerPrefs.HasKey("COLLECT_15_CROWNS_CHALLENGETICK"))
		{
			if (PlayerPrefs.GetInt("COLLECT_15_CROWNS_CHALLENGETICK") == 1)
			{
				NGUITools.SetActive(COLLECT_15_CROWNS_CHALLENGETICK, true);
			}
			else
			{
				NGUITools.SetActive(COLLECT_15_CROWNS_CHALLENGETICK, false);
			}
		}
		else
		{
			NGUITools.SetActive(COLLECT_15_CROWNS_CHALLENGETICK, false);
		}

		if (PlayerPrefs.HasKey("COLLECT_20_CROWNS_CHALLENGETICK"))
		{
			if (PlayerPrefs.GetInt("COLLECT_20_CROWNS_CHALLENGETICK") == 1)
			{
				NGUITools.SetActive(COLLECT_20_CROWNS_CHALLENGETICK, true);
			}
			else
			{
				NGUITools.SetActive(COLLECT_20_CROWNS_CHALLENGETICK, false);
			}
		}
		else
		{
			NGUITools.SetActive(COLLECT_20_CROWNS_CHALLENGETICK, false);
		}

		if (PlayerPrefs.HasKey("COLLECT_25_CROWNS_CHALLENGETICK"))
		{
			if (PlayerPrefs.GetInt("COLLECT_25_CROWNS_CHALLENGETICK") == 1)
			{
				NGUITools.SetActive(COLLECT_25_CROWNS_CHALLENGETICK, true);
			}
			else
			{
				NGUITools.SetActive(COLLECT_25_CROWNS_CHALLENGETICK, false);
			}
		}
		else
		{
			NGUITools.SetActive(COLLECT_25_CROWNS_CHALLENGETICK, false);
		}

		// Distance ticks start here; like the meat ticks they cover six tiers, 1000 to 1000000
		// meters, stored as flags rather than distances.
		if (PlayerPrefs.HasKey("RUN_1000_METERS_CHALLENGETICK"))
		{
			if (PlayerPrefs.GetInt("RUN_1000_METERS_CHALLENGETICK") == 1)
			{
				NGUITools.SetActive(RUN_1000_METERS_CHALLENGETICK, true);
			}
			else
			{
				NGUITools.SetActive(RUN_1000_METERS_CHALLENGETICK, false);
			}
		}
		else
		{
			NGUITools.SetActive(RUN_1000_METERS_CHALLENGETICK, false);
		}

		if (PlayerPrefs.HasKey("RUN_5000_METERS_CHALLENGETICK"))
		{
			if (PlayerPrefs.GetInt("RUN_5000_METERS_CHALLENGETICK") == 1)
			{
				NGUITools.SetActive(RUN_5000_METERS_CHALLENGETICK, true);
			}
			else
			{
				NGUITools.SetActive(RUN_5000_METERS_CHALLENGETICK, false);
			}
		}
		else
		{
			NGUITools.SetActive(RUN_5000_METERS_CHALLENGETICK, false);
		}

		if (PlayerPrefs.HasKey("RUN_10000_METERS_CHALLENGETICK"))
		{
			if (PlayerPrefs.GetInt("RUN_10000_METERS_CHALLENGETICK") == 1)
			{
				NGUITools.SetActive(RUN_10000_METERS_CHALLENGETICK, true);
			}
			else
			{
				NGUITools.SetActive(RUN_10000_METERS_CHALLENGETICK, false);
			}
		}
		else
		{
			NGUITools.SetActive(RUN_10000_METERS_CHALLENGETICK, false);
		}

		// Turning a tick off again requires a writer to store something other than 1 under its
		// key; deleting the key works too.
		if (PlayerPrefs.HasKey("RUN_50000_METERS_CHALLENGETICK"))
		{
			if (PlayerPrefs.GetInt("RUN_50000_METERS_CHALLENGETICK") == 1)
			{
				NGUITools.SetActive(RUN_50000_METERS_CHALLENGETICK, true);
			}
			else
			{
				NGUITools.SetActive(RUN_50000_METERS_CHALLENGETICK, false);
			}
		}
		else
		{
			NGUITools.SetActive(RUN_50000_METERS_CHALLENGETICK, false);
		}

		if (PlayerPrefs.HasKey("RUN_100000_METERS_CHALLENGETICK"))
		{
			if (PlayerPrefs.GetInt("RUN_100000_METERS_CHALLENGETICK") == 1)
			{
				NGUITools.SetActive(RUN_100000_METERS_CHALLENGETICK, true);
			}
			else
			{
				NGUITools.SetActive(RUN_100000_METERS_CHALLENGETICK, false);
			}
		}
		else
		{
			NGUITools.SetActive(RUN_100000_METERS_CHALLENGETICK, false);
		}

		// Final block; after it all twenty-two tick objects have been set active or inactive, and
		// none is left in its scene state.
		if (PlayerPrefs.HasKey("RUN_1000000_METERS_CHALLENGETICK"))
		{
			if (PlayerPrefs.GetInt("RUN_1000000_METERS_CHALLENGETICK") == 1)
			{
				NGUITools.SetActive(RUN_1000000_METERS_CHALLENGETICK, true);
			}
			else
			{
				NGUITools.SetActive(RUN_1000000_METERS_CHALLENGETICK, false);
			}
		}
		else
		{
			NGUITools.SetActive(RUN_1000000_METERS_CHALLENGETICK, false);
		}
	}
}
