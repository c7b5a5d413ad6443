/*
 * Drives one traffic car forward along its own axis and sometimes moves it sideways between the
 * four x positions in trafficLanes. When the turn timer expires, Update checks the side trigger
 * for obstacles, then sets curXpos, targetXpos and allowTurn. FixedUpdate steps curXpos toward the
 * target and shifts tempT, which the car skin looks at to show steering. Each frame BrakeSystem
 * picks the speed from needBrake, nearestCarDistnce and bikeCollisionDanger. OnEnable and
 * OnDisable restore the starting speeds and clear lights, flags and trigger lists, so a car that
 * is deactivated and activated again starts clean.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CarsObstaclesMovement : MonoBehaviour
{
	
	public bool oppositeDirCar = false;
	GameObject player;
	public bool allowWheelRot = false;
	
	public PlayerControls playerControls;
	
	[SerializeField]
	private GameObject frontLights_GO;
	[SerializeField]
	private GameObject lightsRear_GO;
	[SerializeField]
	private GameObject shaftsRear_GO;
	[SerializeField]
	private GameObject turningLight_L_GO;
	[SerializeField]
	private GameObject turningLight_R_GO;
	public float maxSpeed = 20.0F;
	
	public float targetSpeed = 20.0F;
	public float curSpeed = 20.0F;
	public bool needBrake = false;
	/// <summary>
	/// Awake snapshots the inspector speeds here; OnEnable and OnDisable copy them back, undoing
	/// changes made by RandomSpeedChanges and BlinkCar.
	/// </summary>
	float maxSpeedAtStart;
	float targetSpeedAtStart;
	float curSpeedAtStart;
	
	/// <summary>
	/// BrakeSystem reads this only while needBrake is set: 17 or less stops the car, and the bands
	/// at 25 and 50 pick progressively higher target speeds.
	/// </summary>
	public float nearestCarDistnce = 200.0f;

	/// <summary>
	/// While true, BrakeSystem moves toward 90% of the player's speed and BlinkByFrontLights
	/// flashes the headlights.
	/// </summary>
	public bool bikeCollisionDanger = false;
	
	[SerializeField]
	private EnvirCollTrigForTurns envirCollTrigForTurns_L;
	[SerializeField]
	private EnvirCollTrigForTurns envirCollTrigForTurns_R;
	[SerializeField]
	private CarFrontCollTriger carFrontCollTriger;
	
	/// <summary>
	/// Local x of each lane, indexed 0 to 3. GetCurLane and the turn logic compare positions after
	/// truncating to int, so lane values must differ in their integer part.
	/// </summary>
	public List<float> trafficLanes = new List<float>();
	
	public bool allowTurn = false;

	bool turnLeft = false;
	bool turnRight = false;
	float curXpos;
	float curXposVel = 0f;
	float targetXpos = 0.0f;
	
	/// <summary>
	/// Absolute Time.time of the next lane-change attempt; every attempt, whether it turns or not,
	/// pushes it out again.
	/// </summary>
	public float nextTryToTurnTime = 10.0f;
	public float nextTryToTurnDelay = 10.0f;
	
	/// <summary>
	/// Turns add or subtract one from this index, so it must match the lane the car is actually in,
	/// or the target index leaves 0 to 3.
	/// </summary>
	public int curTrafficLane = 0;
	
	/// <summary>
	/// Base sideways step per physics tick, scaled by curSpeed / 65; at curSpeed 20 each step is
	/// 0.03 * 20 / 65, about 0.0092 units.
	/// </summary>
	public float turningSpeed = 0.03f;
	
	
	float turnLightTimer = 0.0f;
	
	[SerializeField]
	private Collider myCollider;
	
	public GameObject carSkin;
	
	public Transform bikeSkin_T;
	
	public int numOfCollisions = 0;

	[SerializeField]
	private Transform tempT;


	float curVel;
	
	// Next iteration times
	float nextIterTime;
	float delay = 3.0f;
	
	//Lights and turn signals 
	float lightsBlicknextIterTime;
	float lightsBlickDelay = 0.35f;
	

	int blickCount;

	float curDumpVel = 0.0f;
	int typeOfGameMode = 1; // 0 - OneWayMode, 1 - TwoWayMode, 2 - PolicePursuitMode, 3 - TimeTrialMode
	
	float turnLightsNextIterationTime = 0.0f;
	float turnLightsDelay = 0.5f;
	bool turnLigtsOn = false;
	
	/// <summary>
	/// RandomSpeedChanges first fires after fixed time 15, then every speedChangesDelay seconds.
	/// </summary>
	float speedChangesNextIterTime = 15.0f;
	float speedChangesDelay = 15.0f;


	float nextBlinkIterTime = 0.0f;
	float blinkDelay = 0.5f;


	/// <summary>
	/// On first activation Awake runs before OnEnable, so the snapshot holds the inspector values,
	/// not values changed during play.
	/// </summary>
	void Awake ()
	{
		maxSpeedAtStart = maxSpeed;
		targetSpeedAtStart = targetSpeed;
		curSpeedAtStart = curSpeed;
	}

	/// <summary>
	/// Coroutine: finds the object named Player and its BikeAndCamera/BikeSkin child, reads the
	/// saved game mode the same way CarPoolManager does, and records the lane after two seconds.
	/// </summary>
	IEnumerator Start ()
	{
		player = GameObject.Find ("Player");
		playerControls = player.GetComponent<PlayerControls> ();
		
		bikeSkin_T = player.transform.FindChild ("BikeAndCamera").transform.FindChild ("BikeSkin").transform;
		
		// OnEnable runs before Start on first activation, so this 2 to 15 second window replaces
		// its 10 to 20 second one; later reactivations use only OnEnable's value.
		nextTryToTurnTime = Time.time + Random.Range (2.0f, 15.0f);
		string gameMode = PlayerPrefs.GetString ("CurGamenMode");
		switch (gameMode) {
		case "OneWayMode":
			typeOfGameMode = 0;
			break;
		case "TwoWayMode":
			typeOfGameMode = 1;
			break;
		case "PolicePursuitMode":
			typeOfGameMode = 2;
			break;
		case "TimeTrialMode":
			typeOfGameMode = 3;
			break;
		default:
			typeOfGameMode = 0;
			break;
		}
		yield return new WaitForSeconds (2.0f);
		GetCurLane ();
	}
	
	
	void OnEnable ()
	{
		nextTryToTurnTime = Time.time + Random.Range (10.0f, 20.0f);
		// Same delayed lane read as in Start, so each reactivation recomputes curTrafficLane.
		Invoke ("GetCurLane", 2.0f);
		numOfCollisions = 0;
		myCollider.enabled = true;
		carSkin.SetActive (true);
		needBrake = false;
		
		maxSpeed = maxSpeedAtStart;
		targetSpeed = targetSpeedAtStart;
		curSpeed = curSpeedAtStart;
	}
	
	
	/// <summary>
	/// Both sides are truncated to int, so an x of 3.7 matches a lane at 3.2. When no lane matches,
	/// curTrafficLane keeps its previous value.
	/// </summary>
	void GetCurLane ()
	{
		if ((int)transform.localPosition.x == (int)trafficLanes [0]) {
			curTrafficLane = 0;
		} else if ((int)transform.localPosition.x == (int)trafficLanes [1]) {
			curTrafficLane = 1;
		} else if ((int)transform.localPosition.x == (int)trafficLanes [2]) {
			curTrafficLane = 2;
		} else if ((int)transform.localPosition.x == (int)trafficLanes [3]) {
			curTrafficLane = 3;
		}
	}
	
	
	void Update ()
	{
		if (playerControls.CurrentGameState == PlayerControls.GameState.Playing) {
			

			// At most one decision per timer expiry, and never while a turn is in progress.
			if (Time.time >= nextTryToTurnTime && !allowTurn) {
				int rand_1 = Random.Range (1, 2);
				if (rand_1 == 1) {
					// Modes other than two-way: lanes 1 and 2 pick a random side, while edge lanes
					// 0 and 3 can only move inward.
					if (typeOfGameMode != 1) {
						if ((int)transform.localPosition.x == (int)trafficLanes [1] || (int)transform.localPosition.x == (int)trafficLanes [2]) {
							// Integer Random.Range excludes the upper bound, so this gives 0 or 1,
							// an even choice.
							int rand_2 = Random.Range (0, 2);
							if (rand_2 == 0) {
								turnLeft = true;
								turnRight = false;
							} else {
								turnRight = true;
								turnLeft = false;
							}
							// Left means moving to the next higher lane index and right to the
							// next lower, each checked first against its matching side trigger.
							if (turnLeft) {
								bool obstaclesOnTheWay = envirCollTrigForTurns_L.CheckObstclesForTurn ();
								if (!obstaclesOnTheWay) {
									// The turn starts from the stored lane's x, not the exact
									// position, and curTrafficLane changes now, before the car
									// starts to move.
									curXpos = trafficLanes [curTrafficLane];
									targetXpos = trafficLanes [curTrafficLane + 1];
									allowTurn = true;
									nextTryToTurnTime = Time.time + nextTryToTurnDelay;
									curTrafficLane++;
								} else {
									allowTurn = false;
									nextTryToTurnTime = Time.time + nextTryToTurnDelay;
								}
							}
							if (turnRight) {
								bool obstaclesOnTheWay = envirCollTrigForTurns_R.CheckObstclesForTurn ();
								if (!obstaclesOnTheWay) {
									curXpos = trafficLanes [curTrafficLane];
									targetXpos = trafficLanes [curTrafficLane - 1];
									allowTurn = true;
									nextTryToTurnTime = Time.time + nextTryToTurnDelay;
									curTrafficLane--;
								} else {
									allowTurn = false;
									nextTryToTurnTime = Time.time + nextTryToTurnDelay;
								}
							}
						} else if ((int)transform.localPosition.x == (int)trafficLanes [0]) {
							turnLeft = true;
							turnRight = false;
							
							bool obstaclesOnTheWay = envirCollTrigForTurns_L.CheckObstclesForTurn ();
							if (!obstaclesOnTheWay) {
								curXpos = trafficLanes [curTrafficLane];
								targetXpos = trafficLanes [curTrafficLane + 1];
								allowTurn = true;
								nextTryToTurnTime = Time.time + nextTryToTurnDelay;
								curTrafficLane++;
							} else {
								allowTurn = false;
								nextTryToTurnTime = Time.time + nextTryToTurnDelay;
							}
						} else if ((int)transform.localPosition.x == (int)trafficLanes [3]) {
							turnLeft = false;
							turnRight = true;
							
							bool obstaclesOnTheWay = envirCollTrigForTurns_R.CheckObstclesForTurn ();
							if (!obstaclesOnTheWay) {
								curXpos = trafficLanes [curTrafficLane];
								targetXpos = trafficLanes [curTrafficLane - 1];
								allowTurn = true;
								nextTryToTurnTime = Time.time + nextTryToTurnDelay;
								curTrafficLane--;
							} else {
								allowTurn = false;
								nextTryToTurnTime = Time.time + nextTryToTurnDelay;
							}
						}
					} else if (typeOfGameMode == 1) {
						//  Two way Mod
						if (!oppositeDirCar) {
							// In two-way mode, same-direction cars move only between lanes 0 and
							// 1; oppositeDirCar cars move between 2 and 3, below.
							if ((int)transform.localPosition.x == (int)trafficLanes [0]) {
								//  Turn Left
								turnLeft = true;
								turnRight = false;
								
								bool obstaclesOnTheWay = envirCollTrigForTurns_L.CheckObstclesForTurn ();
								
								if (!obstaclesOnTheWay) {
									curXpos = trafficLanes [curTrafficLane];
									targetXpos = trafficLanes [curTrafficLane + 1];
									allowTurn = true;
									nextTryToTurnTime = Time.time + nextTryToTurnDelay;
									curTrafficLane++;
								} else {
									allowTurn = false;
									nextTryToTurnTime = Time.time + nextTryToTurnDelay;
								}
							} else if ((int)transform.localPosition.x == (int)trafficLanes [1]) {
								//  Turn right
								turnLeft = false;
								turnRight = true;
								
								bool obstaclesOnTheWay = envirCollTrigForTurns_R.CheckObstclesForTurn ();
								if (!obstaclesOnTheWay) {
									curXpos = trafficLanes [curTrafficLane];
									targetXpos = trafficLanes [curTrafficLane - 1];
									allowTurn = true;
									nextTryToTurnTime = Time.time + nextTryToTurnDelay;
									curTrafficLane--;
								} else {
									allowTurn = false;
									nextTryToTurnTime = Time.time + nextTryToTurnDelay;
								}
							}
						} else {
							// Opposite-direction cars check the right trigger for a left turn and
							// the left trigger for a right turn, and retry after half the delay.
							if ((int)transform.localPosition.x == (int)trafficLanes [2]) {
								//  Turn Left
								turnLeft = true;
								turnRight = false;
								
								bool obstaclesOnTheWay = envirCollTrigForTurns_R.CheckObstclesForTurn ();
								
								if (!obstaclesOnTheWay) {
									curXpos = trafficLanes [curTrafficLane];
									targetXpos = trafficLanes [curTrafficLane + 1];
									allowTurn = true;
									nextTryToTurnTime = Time.time + nextTryToTurnDelay / 2;
									curTrafficLane++;
								} else {
									allowTurn = false;
									nextTryToTurnTime = Time.time + nextTryToTurnDelay / 2;
								}
							} else if ((int)transform.localPosition.x == (int)trafficLanes [3]) {
								//  Turn right
								turnLeft = false;
								turnRight = true;
								
								bool obstaclesOnTheWay = envirCollTrigForTurns_L.CheckObstclesForTurn ();
								if (!obstaclesOnTheWay) {
									curXpos = trafficLanes [curTrafficLane];
									targetXpos = trafficLanes [curTrafficLane - 1];
									allowTurn = true;
									nextTryToTurnTime = Time.time + nextTryToTurnDelay / 2;
									curTrafficLane--;
								} else {
									allowTurn = false;
									nextTryToTurnTime = Time.time + nextTryToTurnDelay / 2;
								}
							}
						}
					}
				} else {
					allowTurn = false;
					turnLeft = false;
					turnRight = false;
					nextTryToTurnTime = Time.time + nextTryToTurnDelay / 2;
				}
				
			}
		}
			
			
		// These run every frame whatever the game state; only the movement below is gated.
		BlinkByFrontLights ();

		BrakeSystem ();
			


		if (playerControls.CurrentGameState == PlayerControls.GameState.Playing) {
			allowWheelRot = true;
			// Translate defaults to local space, so the car moves along its own forward axis at
			// curSpeed units per second.
			transform.Translate (Vector3.forward * curSpeed * Time.deltaTime);
		} else {
			allowWheelRot = false;
		}
	}
	
	
	void FixedUpdate ()
	{
		if (playerControls.CurrentGameState == PlayerControls.GameState.Playing) {
			if (allowTurn) {
				if (turnLeft && !turnRight) {
					if (curXpos < targetXpos) {
					
						// curXpos moves a fixed amount each step; once it reaches or passes
						// targetXpos, the else branch snaps the car to the lane, resets tempT and
						// clears the turn flags.
						curXpos = curXpos + turningSpeed * (curSpeed / 65);
					
					
						float curXpos_temp = tempT.position.x;
					
						// Lerp(a, a + d, t) equals a + d * t, so with a 0.02 s fixed step tempT
						// moves only 2.1% of d per tick.
						curXpos_temp = Mathf.Lerp (curXpos_temp, curXpos_temp + (turningSpeed * (curSpeed / 65) * 1.05f), Time.deltaTime); // * 1.05f, to overcome some slow motion in turning
					
						// Clamped so the steering target does not pass the new lane's x.
						if (curXpos_temp > targetXpos) {
							curXpos_temp = targetXpos;
						}
					
						tempT.localPosition = new Vector3 (tempT.localPosition.x, tempT.localPosition.y, 100.0f); // It's necessaty to lerp() x position, z position should ubchanged
						tempT.position = new Vector3 (curXpos_temp, tempT.position.y, tempT.position.z);
					
						transform.localPosition = new Vector3 (curXpos, transform.localPosition.y, transform.localPosition.z);
					
					} else {
						transform.localPosition = new Vector3 (targetXpos, transform.localPosition.y, transform.localPosition.z);
						tempT.localPosition = new Vector3 (0.0f, 0.0f, 200.0f);
						allowTurn = false;
						turnLeft = false;
						turnRight = false;
					}
				}
			
				if (!turnLeft && turnRight) {
					if (curXpos > targetXpos) {
					
						curXpos = curXpos - (turningSpeed * (curSpeed / 65));
					
						float curXpos_temp = tempT.position.x;
					
						curXpos_temp = Mathf.Lerp (curXpos_temp, curXpos_temp - (turningSpeed * (curSpeed / 65) * 1.05f), Time.deltaTime);
					
						if (curXpos_temp < targetXpos) {
							curXpos_temp = targetXpos;
						}
					
						tempT.localPosition = new Vector3 (tempT.localPosition.x, tempT.localPosition.y, 100.0f); // It's necessaty to lerp() x position, z position should ubchanged
						tempT.position = new Vector3 (curXpos_temp, tempT.position.y, tempT.position.z);
					
						transform.localPosition = new Vector3 (curXpos, transform.localPosition.y, transform.localPosition.z);
					
					} else {
						transform.localPosition = new Vector3 (targetXpos, transform.localPosition.y, transform.localPosition.z);
						tempT.localPosition = new Vector3 (0.0f, 0.0f, 200.0f);
						allowTurn = false;
						turnLeft = false;
						turnRight = false;
					}
				}
			
			} else {
				// Clearing the flags when no turn is active also turns off the signal lamps in
				// TurnLightsBlinking.
				turnLeft = false;
				turnRight = false;
			
			}
			// Runs every physics step, so moving tempT sideways turns the skin toward the new
			// lane.
			carSkin.transform.LookAt (tempT);// Rotate front wheels
		
		
			
			
			TurnLightsBlinking ();
		
			RandomSpeedChanges ();
		}
	}
	
	
	/// <summary>
	/// While bikeCollisionDanger holds, toggles the headlights every 0.35 s. After the third
	/// switch-on it stops switching them off, so they stay lit; clearing the flag turns them off
	/// and resets the count.
	/// </summary>
	void BlinkByFrontLights ()
	{
		if (bikeCollisionDanger) {
			if (Time.time > lightsBlicknextIterTime) {
				if (!frontLights_GO.activeInHierarchy) {
					frontLights_GO.SetActive (true);
					blickCount++;
				} else {
					if (blickCount < 3) {
						frontLights_GO.SetActive (false);
					}
				}
				lightsBlicknextIterTime = Time.time + lightsBlickDelay;
			}
		} else {
			frontLights_GO.SetActive (false);
			blickCount = 0;
			lightsBlicknextIterTime = 0.0f;
		}
	}
	
	void BrakeSystem ()
	{
		if (!bikeCollisionDanger) {
			if (needBrake) {
				lightsRear_GO.SetActive (true);
				shaftsRear_GO.SetActive (true);
			
				if (targetSpeed >= maxSpeed) {
					targetSpeed = maxSpeed;
				}
			
				// SmoothDamp's smooth time is 5 * deltaTime, about 0.08 s at 60 fps, so each band
				// is reached quickly rather than eased.
				if (nearestCarDistnce <= 17.0f) {
					curSpeed = 0.0f;
				} else if (nearestCarDistnce > 17.0f && nearestCarDistnce <= 25.0f) {
					curSpeed = Mathf.SmoothDamp (curSpeed, targetSpeed, ref curVel, 5.0f * Time.deltaTime);
				} else if (nearestCarDistnce > 25.0f && nearestCarDistnce <= 50.0f) {
					curSpeed = Mathf.SmoothDamp (curSpeed, maxSpeed * 0.8f, ref curVel, 5.0f * Time.deltaTime);
				} else {
					curSpeed = Mathf.SmoothDamp (curSpeed, maxSpeed, ref curVel, 5.0f * Time.deltaTime);
				}
			
			
			} else {
				lightsRear_GO.SetActive (false);
				shaftsRear_GO.SetActive (false);
			
				if (!oppositeDirCar) {
					// When the player's curSpeedMetric is below 40, same-direction cars tune speed
					// to their skin's distance from the bike: full speed within 250, 80% up to
					// 350, 60% up to 500, and full again beyond that.
					if (playerControls.curSpeedMetric < 40.0f) {
						float distBtwCarsSkins = Vector3.Distance (carSkin.transform.position, bikeSkin_T.position);
						if (distBtwCarsSkins <= 250.0f) {
							// With t = 0.5 * deltaTime, Lerp closes about 0.8% of the gap per
							// frame at 60 fps, so speed drifts gradually.
							curSpeed = Mathf.Lerp (curSpeed, maxSpeed, 0.5f * Time.deltaTime);
						} else if (distBtwCarsSkins > 250.0f && distBtwCarsSkins <= 350.0f) {
							curSpeed = Mathf.Lerp (curSpeed, maxSpeed * 0.8f, 0.5f * Time.deltaTime);
						} else if (distBtwCarsSkins > 350.0f && distBtwCarsSkins <= 500.0f) {
							curSpeed = Mathf.Lerp (curSpeed, maxSpeed * 0.6f, 0.5f * Time.deltaTime);
						} else if (distBtwCarsSkins > 500.0f) {
							curSpeed = Mathf.Lerp (curSpeed, maxSpeed, 0.5f * Time.deltaTime);
						}
					} else {
						curSpeed = Mathf.Lerp (curSpeed, maxSpeed, 0.5f * Time.deltaTime);
					}
				} else {
					curSpeed = Mathf.Lerp (curSpeed, maxSpeed, 0.5f * Time.deltaTime);
				}
				
			}
		} else {
			lightsRear_GO.SetActive (true);
			shaftsRear_GO.SetActive (true);
			// Danger overrides needBrake: the brake lights stay on and speed drifts toward 90% of
			// the player's speed.
			curSpeed = Mathf.Lerp (curSpeed, playerControls.speed * 0.9f, 0.5f * Time.deltaTime);
		}
	}
	
	/// <summary>
	/// Uses Time.fixedTime because it runs from FixedUpdate. Both directions share turnLigtsOn and
	/// one timer, and Update only ever sets one of turnLeft and turnRight at a time.
	/// </summary>
	void TurnLightsBlinking ()
	{
		if (turnLeft) {
			if (Time.fixedTime >= turnLightsNextIterationTime) {
				turnLigtsOn = !turnLigtsOn;
				if (turnLigtsOn) {
					// For oppositeDirCar the lamps are swapped, so a left turn flashes
					// turningLight_R_GO.
					if (!oppositeDirCar) {
						turningLight_L_GO.SetActive (true);
					} else {
						turningLight_R_GO.SetActive (true);
					}
				} else {
					if (!oppositeDirCar) {
						turningLight_L_GO.SetActive (false);
					} else {
						turningLight_R_GO.SetActive (false);
					}
				}

				turnLightsNextIterationTime = Time.fixedTime + turnLightsDelay;
			}
		} else {
			// When not turning, the lamp is forced off each step, so a blink cycle that ended in
			// the on state does not stay lit.
			if (!oppositeDirCar) {
				turningLight_L_GO.SetActive (false);
			} else {
				turningLight_R_GO.SetActive (false);
			}
		}
		
		
		if (turnRight) {
			if (Time.fixedTime >= turnLightsNextIterationTime) {
				turnLigtsOn = !turnLigtsOn;
				if (turnLigtsOn) {
					if (!oppositeDirCar) {
						turningLight_R_GO.SetActive (true);
					} else {
						turningLight_L_GO.SetActive (true);
					}
				} else {
					if (!oppositeDirCar) {
						turningLight_R_GO.SetActive (false);
					} else {
						turningLight_L_GO.SetActive (false);
					}
				}
				
				turnLightsNextIterationTime = Time.fixedTime + turnLightsDelay;
			}
		} else {
			if (!oppositeDirCar) {
				turningLight_R_GO.SetActive (false);
			} else {
				turningLight_L_GO.SetActive (false);
			}
		}
	}
	
	
	void RandomSpeedChanges ()
	{
		if (Time.fixedTime > speedChangesNextIterTime) {
			// Multiplies maxSpeed by 0.8 to 1.2, then clamps it to 25 to 60. For example, 50 * 1.2
			// = 60 is kept, and 22 * 0.9 = 19.8 becomes 25. Changes compound until OnEnable or
			// OnDisable restores the start value.
			float rand = Random.Range (0.8f, 1.2f);
			maxSpeed = maxSpeed * rand;
			if (maxSpeed > 60.0f) {
				maxSpeed = 60.0f;
			}
			if (maxSpeed < 25.0f) {
				maxSpeed = 25.0f;
			}
			speedChangesNextIterTime = Time.fixedTime + speedChangesDelay;
		}
	}
	
	/// <summary>
	/// After two or more collisions, every 0.5 s this makes the collider a trigger, zeroes all
	/// three speeds and toggles the skin, so the car flashes while standing still.
	/// </summary>
	void BlinkCar ()
	{
		if (numOfCollisions >= 2 && Time.fixedTime > nextBlinkIterTime) {
			myCollider.isTrigger = true;
			needBrake = true;
			maxSpeed = 0.0f;
			targetSpeed = 0.0f;
			curSpeed = 0.0f;
			if (carSkin.activeSelf) {
				carSkin.SetActive (false);
			} else {
				carSkin.SetActive (true);
			}
				
			nextBlinkIterTime = Time.fixedTime + blinkDelay;
		}
	}
	
	
	/// <summary>
	/// Returns the car to its inspector state for its next activation: lights off, turn and danger
	/// flags cleared, the cars recorded by all three triggers emptied, speeds restored, skin
	/// rotation zeroed and tempT back at local (0, 0, 200).
	/// </summary>
	void OnDisable ()
	{
		allowTurn = false;
		turnLeft = false;
		turnRight = false;
		frontLights_GO.SetActive (false);
		lightsRear_GO.SetActive (false);
		shaftsRear_GO.SetActive (false);
		turningLight_L_GO.SetActive (false);	
		turningLight_R_GO.SetActive (false);	
		needBrake = false;
	
		bikeCollisionDanger = false;
	
	
		turnLightTimer = 0.0f;
	

		blickCount = 0;
	
		carFrontCollTriger.triggeredCars.Clear ();
		envirCollTrigForTurns_L.triggeredCars.Clear ();
		envirCollTrigForTurns_R.triggeredCars.Clear ();
		
		
		myCollider.enabled = true;
		carSkin.SetActive (true);
		numOfCollisions = 0;
		needBrake = false;
		maxSpeed = maxSpeedAtStart;
		targetSpeed = targetSpeedAtStart;
		curSpeed = curSpeedAtStart;
		carSkin.transform.localEulerAngles = Vector3.zero;
		tempT.localPosition = new Vector3 (0.0f, 0.0f, 200.0f);
	}
	
}
