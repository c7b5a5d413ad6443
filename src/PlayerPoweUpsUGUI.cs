using UnityEngine;

/// <summary>
/// The power-up state of the "Player" bike: a state set by ActivateState lasts its duration, then
/// the bike returns to Normal.
/// </summary>
public class PlayerPoweUpsUGUI : MonoBehaviour {

	public enum State {
		Normal,
		Invincible,
		FastRun,
		CoinMagnet
	}

	public State CurrentPowerState = State.Normal;

	public float InvincibleDuration = 3f;
	public float FastRunDuration = 10f;
	public float CoinMagnetDuration = 10f;

	public void ActivateState(State state)
	{
		CancelInvoke("ResetState");
		CurrentPowerState = state;
		switch (state) {
		case State.Invincible:
			Invoke("ResetState", InvincibleDuration);
			break;
		case State.FastRun:
			Invoke("ResetState", FastRunDuration);
			break;
		case State.CoinMagnet:
			Invoke("ResetState", CoinMagnetDuration);
			break;
		}
	}

	void ResetState()
	{
		CurrentPowerState = State.Normal;
	}
}
