/// <summary>
/// The four game modes, numbered as CarObstaclesGenerator's constants.
/// </summary>
public enum GameModeType {
	OneWayMode = 0,
	TwoWayMode = 1,
	PolicePursuitMode = 2,
	TimeTrialMode = 3
}
