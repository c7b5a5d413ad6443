/*
 * Data holder for a snake obstacle: a flag the child trigger sets to request the attack animation,
 * plus animator and game-over references.
 */
using UnityEngine;

public class SnakeHit : MonoBehaviour {

	PlayerControls pc;
	[SerializeField] Animator animator;
	[HideInInspector]public bool startAttackAnim;

	[SerializeField] ObstaclesTypeCol_GameOver obstaclesTypeCol_GameOver;
}
