using UnityEngine;

/// <summary>
/// Marks the world manager prefabs that LevelLoader creates; PlayerControls finds it by the
/// "GameManager" tag.
/// </summary>
public class WorldManager : MonoBehaviour {
}
