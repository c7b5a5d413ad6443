/*
 * Drives one traffic car forward along its local axis and, outside a pursuit, moves it between
 * four lanes at random intervals when the side trigger for that direction reports no cars. Update
 * picks lane changes and moves the car forward, BrakeSystem and BlinkByFrontLights set speed and
 * lights each frame, FixedUpdate slides the car sideways and aims carSkin at tempT, and LateUpdate
 * rescales maxSpeed. When PlayerControls.PursuitActive is set, FixedUpdate instead steers toward
 * the bike's x and speed follows the bike. Speeds captured in Awake are restored on enable and
 * disable, and OnDisable resets flags, lights and trigger lists.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class CarsObstaclesMovementPolice : MonoBehaviour
{
 
	/// <summary>
	/// Mirrors whether Update moved the car this frame, which happens only while the player is not
	/// dead.
	/// </summary>
	public bool allowWheelRot;
	
	/// <summary>
	/// curSpeed is the speed Update applies; BrakeSystem eases it toward targets built from
	/// maxSpeed and targetSpeed, and RandomSpeedChanges and PoliceCarController rewrite maxSpeed.
	/// </summary>
	public float maxSpeed  = 20f;	
	public float targetSpeed = 20f;
	public float curSpeed = 20f;
	
	/// <summary>
	/// Input to BrakeSystem's braking bands, with thresholds at 17, 20, 25 and 50; nothing in this
	/// class writes it.
	/// </summary>
	public float nearestCarDistnce = 200;
	
	
	private GameObject player;	
	public PlayerControls playerControls;	
	
	
	[SerializeField] GameObject frontLights_GO;
	[SerializeField] GameObject lightsRear_GO;	
	[SerializeField] GameObject shaftsRear_GO;

	[SerializeField] GameObject turningLight_L_GO;
	[SerializeField] GameObject turningLight_R_GO;
	float turnLightTimer = 0;
	
	/// <summary>
	/// Switches BrakeSystem into its braking bands; FixedUpdate sets it when the car falls more
	/// than 8 units behind the bike in a pursuit.
	/// </summary>
	public bool needBrake = false;
	/// <summary>
	/// True only on steps where the car is more than 8 units behind the bike; it makes BrakeSystem
	/// match the bike's speed and blocks the overtaking branch.
	/// </summary>
	private bool needBrakeOnPursuit = false;
	
	/// <summary>
	/// Inspector values, captured in Awake before OnEnable first runs, so later speed changes can
	/// be undone.
	/// </summary>
	float maxSpeedAtStart;
	float targetSpeedAtStart;
	float curSpeedAtStart;
	
	/// <summary>
	/// While true, BlinkByFrontLights flashes and, outside a pursuit, BrakeSystem follows 90% of
	/// the player's speed instead of its bands.
	/// </summary>
	public bool bikeCollisionDanger = false;
	/// <summary>
	/// CheckObstclesForTurn returns true when a car is inside, so false means the lane on that side
	/// is clear.
	/// </summary>
	[SerializeField] EnvirCollTrigForTurnsPolice envirCollTrigForTurns_L;
	[SerializeField] EnvirCollTrigForTurnsPolice envirCollTrigForTurns_R;
	[SerializeField] CarFrontCollTrigerPolice carFrontCollTriger;
	
	
	/// <summary>
	/// True while a lane change is in progress; Update starts no new one until FixedUpdate reaches
	/// targetXpos and clears it.
	/// </summary>
	public bool allowTurn = false;
	private bool turnLeft = false;
	private bool turnRight = false;
	/// <summary>
	/// Local x written to the transform on each FixedUpdate step; targetXpos is the lane being
	/// moved to.
	/// </summary>
	private float curXpos = 0;
	private float targetXpos = 0;
	/// <summary>
	/// Local x of each lane, indexed 0 to 3. A left turn goes to the next index and a right turn to
	/// the previous one, and FixedUpdate only animates a left turn while curXpos is below
	/// targetXpos, so entries are expected in ascending x.
	/// </summary>
	public List<float> trafficLanes = new List<float>();
		
	/// <summary>
	/// Pushed back by nextTryToTurnDelay both when a change starts and when the side is blocked.
	/// </summary>
	private float nextTryToTurnTime = 0;	
	public float nextTryToTurnDelay = 10;
		
	
	/// <summary>
	/// Set by GetCurLane and moved by one as soon as a lane change starts, before the car arrives.
	/// </summary>
	public int curTrafficLane;
	
	
	/// <summary>
	/// Lateral step per FixedUpdate, scaled by curSpeed/65 for lane changes: at curSpeed 20, 0.03 ×
	/// 20/65 ≈ 0.0092 units per step.
	/// </summary>
	public float turningSpeed = 0.03f; 
		
	[SerializeField] Collider myCollider;	

	public GameObject carSkin;
	
	public Transform bikeSkin_T;
	/// <summary>
	/// Look-at target for carSkin: its x leads the car during a turn and follows the bike in a
	/// pursuit, and it is parked at local (0,0,200) when idle.
	/// </summary>
	[SerializeField] Transform tempT;
	
	/// <summary>
	/// startOvertaking latches one side in the pursuit branch until that side's trigger reports a
	/// car.
	/// </summary>
	bool startOvertaking = false;
	bool startOvertakingLeft = false;
	bool startOvertakingRight = false;
	
	/// <summary>
	/// World distance from carSkin to the bike, refreshed only during a pursuit and reset to 0 on
	/// disable; PoliceCarController reads it.
	/// </summary>
	public float pursuiteDistance = 0;
	
	/// <summary>
	/// SmoothDamp velocity state shared by all the SmoothDamp calls in BrakeSystem.
	/// </summary>
	float curVel = 0;
		
	private float nextIterTime = 0;	
	private float delay = 3;
	
	/// <summary>
	/// blickCount counts switch-ons so that flashing stops after three.
	/// </summary>
	private float lightsBlicknextIterTime = 0;	
	private float lightsBlickDelay = 0.35f;
	private int blickCount = 0;
	
	private float curDumpVel = 0;
	
	/// <summary>
	/// One timer and one on/off flag shared by the left, right and pursuit cases in
	/// TurnLightsBlinking.
	/// </summary>
	private float turnLightsNextIterationTime = 0;	
	private float turnLightsDelay = 0.5f;
	private bool turnLigtsOn = false;
	
	/// <summary>
	/// The first random speed change comes at 15 s of game time, then every speedChangesDelay
	/// seconds.
	/// </summary>
	private float speedChangesNextIterTime = 15;	
	private float speedChangesDelay = 15f;
	
	
	#region общие методы
	
	private void Awake ()
	{
		maxSpeedAtStart = maxSpeed;
		targetSpeedAtStart = targetSpeed;
		curSpeedAtStart = curSpeed;
	}

	
	/// <summary>
	/// On first activation Start runs after OnEnable, so its 2–15 s turn delay replaces the 10–20 s
	/// one OnEnable set; the lane is read after a 2 s wait.
	/// </summary>
	private IEnumerator Start () 
	{
		player = GameObject.Find("Player");
		playerControls = player.GetComponent<PlayerControls>();
	
		bikeSkin_T = player.transform.FindChild("BikeAndCamera").transform.FindChild("BikeSkin").transform;		
		nextTryToTurnTime = Time.time + Random.Range(2.0f,15.0f);

		yield return new WaitForSeconds(2);
		GetCurLane();
	}
	
	
	/// <summary>
	/// Runs on each activation: schedules a turn attempt, reads the lane after 2 s, and restores
	/// the collider, skin and captured speeds.
	/// </summary>
	private void OnEnable ()
	{
		nextTryToTurnTime = Time.time + Random.Range(10.0f,20.0f);
		Invoke("GetCurLane",2);
		myCollider.enabled = true;	
		carSkin.SetActive(true);	
		needBrake = false;	
		maxSpeed = maxSpeedAtStart;                
		targetSpeed = targetSpeedAtStart;
		curSpeed = curSpeedAtStart;
		}
	
	
	
	/// <summary>
	/// Compares the truncated local x with each truncated lane value (truncation is toward zero:
	/// 3.7 and 3.2 both give 3, and -3.7 gives -3). If none match, curTrafficLane keeps its old
	/// value, and curXpos is synced to the current x either way. Indexes are read up to 3 until one
	/// matches, so four entries are needed.
	/// </summary>
	private void GetCurLane()
	{
		if((int)transform.localPosition.x == (int)trafficLanes[0])
		{
			curTrafficLane = 0;
			
		}
		else if((int)transform.localPosition.x == (int)trafficLanes[1])
		{
			curTrafficLane = 1;
		}
		else if((int)transform.localPosition.x == (int)trafficLanes[2])
		{
			curTrafficLane = 2;
		}
		else if((int)transform.localPosition.x == (int)trafficLanes[3])
		{
			curTrafficLane = 3;
		}
		GetCurXpos();
		
	}	
	
	
	
	
	private void Update ()
	{
		if(playerControls.CurrentGameState == PlayerControls.GameState.Playing)
		{
			if(playerControls.PursuitActive == false)
			{	
				
				// If x matches no lane, for example after pursuit steering left the car between
				// lanes, no branch runs and nextTryToTurnTime is not moved, so the check repeats
				// every frame.
				if(Time.time >= nextTryToTurnTime && allowTurn == false)
				{	
					int i = Random.Range(1,2);
					if(i == 1)
					{
						if((int)transform.localPosition.x == (int)trafficLanes[1] ||
						   (int)transform.localPosition.x == (int)trafficLanes[2])
						{
							// In the two inner lanes the direction is a coin flip: the integer
							// Random.Range(0,2) gives 0 for left (next index) or 1 for right
							// (previous index).
							int k = Random.Range(0,2);
							if(k == 0)
							{
								turnLeft = true;
								turnRight = false;
							}
							else
							{
								turnRight = true;
								turnLeft = false;
							}
							if(turnLeft == true)
							{
								// false means the left side is empty, so the lane index is bumped
								// at once and FixedUpdate animates from curXpos to targetXpos.
								bool allowTurnToThisLane_L = envirCollTrigForTurns_L.CheckObstclesForTurn();								
								if(allowTurnToThisLane_L == false)
								{									
									curXpos = trafficLanes[curTrafficLane];
									targetXpos = trafficLanes[curTrafficLane + 1];
									allowTurn = true;
									nextTryToTurnTime = Time.time + nextTryToTurnDelay;
									curTrafficLane++;
									
								}
								else
								{	
									allowTurn = false;
									nextTryToTurnTime = Time.time + nextTryToTurnDelay;
								}
							}
							if(turnRight == true)
							{
								bool allowTurnToThisLane_R = envirCollTrigForTurns_R.CheckObstclesForTurn();							
								if(allowTurnToThisLane_R == false)
								{                                
                                    curXpos = trafficLanes[curTrafficLane];
                                    targetXpos = trafficLanes[curTrafficLane - 1];
                                    allowTurn = true;
                                    nextTryToTurnTime = Time.time + nextTryToTurnDelay;                                    
                                    curTrafficLane--;
								}
								else
								{
									allowTurn = false;
									nextTryToTurnTime = Time.time + nextTryToTurnDelay;
								}
							}	
						}
						else if((int)transform.localPosition.x == (int)trafficLanes[0])
						{							
							turnLeft = true;
							turnRight = false;							
							bool allowTurnToThisLane_L = envirCollTrigForTurns_L.CheckObstclesForTurn();
							if(allowTurnToThisLane_L == false)
							{
								curXpos = trafficLanes[curTrafficLane];
								targetXpos = trafficLanes[curTrafficLane + 1];
								allowTurn = true;
								nextTryToTurnTime = Time.time + nextTryToTurnDelay;
								curTrafficLane++;
							}
							else
							{
								allowTurn = false;
								nextTryToTurnTime = Time.time + nextTryToTurnDelay;
							}
						}
						else if((int)transform.localPosition.x == (int)trafficLanes[3])
						{							
							turnLeft = false;
							turnRight = true;							
							bool allowTurnToThisLane_R = envirCollTrigForTurns_R.CheckObstclesForTurn();
							if(allowTurnToThisLane_R == false)
							{     
								curXpos = trafficLanes[curTrafficLane];                           
								targetXpos = trafficLanes[curTrafficLane - 1];                             
								allowTurn = true;                           
								nextTryToTurnTime = Time.time + nextTryToTurnDelay;                              
								curTrafficLane--;
							}
							else
							{
								allowTurn = false;
								nextTryToTurnTime = Time.time + nextTryToTurnDelay;
							}
						}
					}
					else
					{
						allowTurn = false;
						turnLeft = false;
						turnRight = false;
						nextTryToTurnTime = Time.time + nextTryToTurnDelay / 2;
					}
				}
			}
			else
			{
				// During a pursuit lane changes stop and only the distance to the bike is tracked.
				pursuiteDistance = Vector3.Distance(carSkin.transform.position,bikeSkin_T.position);
				
			}
		}
		// Lights and speed are updated every frame regardless of game state.
		BlinkByFrontLights();
		BrakeSystem();		
				
		// Moves along the car's own forward axis and stops once the player is dead.
		if(playerControls.dead == false)
		{
			allowWheelRot = true;
			transform.Translate(Vector3.forward * curSpeed * Time.deltaTime);						
		}
		else
		{
			allowWheelRot = false;
		}	
	}
	
	
	
	
	private void LateUpdate ()
	{	
		RandomSpeedChanges();       
	}
	

	
    private void FixedUpdate ()
	{
		// Outside a pursuit this animates a pending lane change; in a pursuit it steers toward the
		// bike's x with curXpos held within ±11. Both cases end by aiming carSkin at tempT.
		if(playerControls.CurrentGameState == PlayerControls.GameState.Playing)
		{
			if(playerControls.PursuitActive == false)
			{
				if(allowTurn == true)
				{					
					if(turnLeft == true && turnRight == false)
					{				
						if(curXpos < targetXpos)
						{							
							// At curSpeed 65 and turningSpeed 0.03, each step adds 0.03. The last
							// step can pass targetXpos by less than one step; the next step takes
							// the else branch and snaps to it.
							curXpos += turningSpeed * (curSpeed / 65);							                                                                             
                            float x = tempT.position.x;
							// Lerp(x, x+d, t) equals x + d·t, so tempT moves 1.05·d·Time.deltaTime
							// per step and is held at targetXpos so the skin does not aim past the
							// lane.
							x = Mathf.Lerp(x,x + turningSpeed * (curSpeed / 65) * 1.05f,Time.deltaTime);
                         
                            if(x > targetXpos)
                            {
                                x = targetXpos;
                            }                      
                            
                            // A look target at local z 100 instead of the idle 200 makes the
                            // skin's yaw toward the same lateral offset steeper.
                            tempT.localPosition = new Vector3(tempT.localPosition.x,tempT.localPosition.y,100);
                            tempT.position = new Vector3(x,tempT.position.y,tempT.position.z);						
							Vector3 newPos = new Vector3(curXpos,transform.localPosition.y,transform.localPosition.z);							
							transform.localPosition = newPos;
						}
						else	
						{
							// On arrival the car snaps to the lane, tempT is parked, and the turn
							// flags are cleared so Update can schedule another change.
							Vector3 newPos = new Vector3(targetXpos,transform.localPosition.y,transform.localPosition.z);
							transform.localPosition = newPos;
							tempT.localPosition = new Vector3(0,0,200);
							allowTurn = false;     
                            turnLeft = false;
                            turnRight = false;
						}                        
					} 					
					if(turnLeft == false && turnRight == true)
					{			                     				
						// Mirror of the left turn, moving toward smaller x.
						if(curXpos > targetXpos)
						{										
							curXpos -= turningSpeed * (curSpeed / 65);	

							float x = tempT.position.x;
							x = Mathf.Lerp(x,x - turningSpeed * (curSpeed / 65) * 1.05f,Time.deltaTime);
							if(x < targetXpos)
							{
								x = targetXpos;
							}
							tempT.localPosition = new Vector3(tempT.localPosition.x,tempT.localPosition.y,100);
							tempT.position = new Vector3(x,tempT.position.y,tempT.position.z);							                            
							Vector3 newPos = new Vector3(curXpos,transform.localPosition.y,transform.localPosition.z);							
							transform.localPosition = newPos;
						}
						else	
						{
							Vector3 newPos = new Vector3(targetXpos,transform.localPosition.y,transform.localPosition.z);
							transform.localPosition = newPos;  
                            tempT.localPosition = new Vector3(0,0,200);    
							allowTurn = false;  
                            turnLeft = false;
                            turnRight = false;							
						}                        
					}
				}
				else
				{
                        // With no turn pending the direction flags are cleared, so
                        // TurnLightsBlinking switches both signals off.
                        turnLeft = false;
                        turnRight = false;                    
				}                
				carSkin.transform.LookAt(tempT);				
			}
			else
			{
				
				// Covers the car being ahead of the bike or less than 8 units behind it in world
				// z.
				if(carSkin.transform.position.z > bikeSkin_T.position.z - 8)
				{                
                    if(needBrake == false)
                    {                            
					    // Without braking, the car steers toward the bike at 1.4 × turningSpeed
					    // when that side is clear. The dead zone runs from bike x − 4 to bike x:
					    // with the bike at 2, a car at −1 stays put, one at −3 moves +x and one at
					    // 3 moves −x.
					    if(carSkin.transform.position.x < bikeSkin_T.position.x - 4)
                        {   
                            bool allowTurnToThisLane_L = envirCollTrigForTurns_L.CheckObstclesForTurn();								
                            if(allowTurnToThisLane_L == false)
                            {
                                curXpos += turningSpeed * 1.4f;                                
                                float x = bikeSkin_T.position.x;
                                // tempT's local x takes the bike's world x, so carSkin turns
                                // toward the bike.
                                tempT.localPosition = new Vector3(x,tempT.localPosition.y,200);
                            }
                        }
                        else if(carSkin.transform.position.x > bikeSkin_T.position.x)
                        {
							bool allowTurnToThisLane_R = envirCollTrigForTurns_R.CheckObstclesForTurn();								
                            if(allowTurnToThisLane_R == false)
                            {
                                curXpos -= turningSpeed * 1.4f;                               
                                float x = bikeSkin_T.position.x;
                                tempT.localPosition = new Vector3(x,tempT.localPosition.y,200);
                            }	
                        }              				
                        startOvertaking = false;
						startOvertakingLeft = false;
						startOvertakingRight = false;
                    }
                    else if(needBrake == true && needBrakeOnPursuit == false)
                    {           
						// While braking near the bike, one side is chosen to overtake on: left
						// first if its trigger is clear and x is below lane 3, else right if clear
						// and x is above lane 0. The chosen side is kept across steps, moving 2 ×
						// turningSpeed each step, until that side's trigger reports a car.
						bool allowTurnToThisLane_L = envirCollTrigForTurns_L.CheckObstclesForTurn();								
						bool allowTurnToThisLane_R = envirCollTrigForTurns_R.CheckObstclesForTurn();
						if(startOvertaking == false)
						{
							if(allowTurnToThisLane_L == false && transform.localPosition.x < trafficLanes[3])
							{
								startOvertaking = true;
								startOvertakingLeft = true;
							}
							else if(allowTurnToThisLane_R == false && transform.localPosition.x > trafficLanes[0])
                            {
                                startOvertaking = true;
								startOvertakingRight = true;
                            }
                            else
                            {
                                startOvertaking = false;
                            }	
						}				

						if(startOvertaking == false)
						{
							startOvertakingLeft = false;
							startOvertakingRight = false;
						}
						if(startOvertaking == true)
						{							
							if(startOvertakingLeft == true)
							{
								curXpos += turningSpeed * 2;                                
                                float x = bikeSkin_T.position.x;
                                tempT.localPosition = new Vector3(x,tempT.localPosition.y,200);
								if(allowTurnToThisLane_L == true)
								{
									startOvertakingLeft = false;
									startOvertaking = false;
								}	
							}
							if(startOvertakingRight == true)
							{
								curXpos -= turningSpeed * 2;                                
                                float x = bikeSkin_T.position.x;
                                tempT.localPosition = new Vector3(x,tempT.localPosition.y,200);
								if(allowTurnToThisLane_R == true)
								{
									startOvertakingRight = false;
                                    startOvertaking = false;
								}	
							}							
						}
                    }

                    // Cleared on every near step, so the next near step with needBrake still set
                    // goes through the overtaking branch.
                    needBrakeOnPursuit = false;
				}         
				else
				{
                    // More than 8 units behind: BrakeSystem matches the bike's speed, and the car
                    // closes in sideways at 1.1 × turningSpeed when the side toward the bike is
                    // clear.
                    needBrake = true;     
                    needBrakeOnPursuit = true;
					if(carSkin.transform.position.x < bikeSkin_T.position.x)
					{
						bool allowTurnToThisLane_L = envirCollTrigForTurns_L.CheckObstclesForTurn();								
						if(allowTurnToThisLane_L == false)
						{
							curXpos += turningSpeed * 1.1f;                                
							float x = bikeSkin_T.position.x;
							tempT.localPosition = new Vector3(x,tempT.localPosition.y,200);
						}
					}
					else if(carSkin.transform.position.x > bikeSkin_T.position.x)
					{
						bool allowTurnToThisLane_R = envirCollTrigForTurns_R.CheckObstclesForTurn();								
						if(allowTurnToThisLane_R == false)
						{
							curXpos -= turningSpeed * 1.1f;                                
							float x = bikeSkin_T.position.x;
							tempT.localPosition = new Vector3(x,tempT.localPosition.y,200);
						}	
					}                    			
				}   
                // Limits pursuit steering to ±11 local units; 11.03, for example, becomes 11.
                if(curXpos > 11)
                {
                    curXpos = 11;
                }
                if(curXpos < -11)
                {
                    curXpos = -11;
                }
                carSkin.transform.LookAt(tempT);              
                Vector3 newPos = new Vector3(curXpos,transform.localPosition.y,transform.localPosition.z);					
				transform.localPosition = newPos;          
			}
			// Runs on every physics step while playing, in or out of a pursuit.
			TurnLightsBlinking();
		}
		
	}


	#endregion
	


	#region Утилиты для данного скрипта
	
	
	/// <summary>
	/// While bikeCollisionDanger holds, the front lights flip every 0.35 s but are only switched
	/// off while fewer than three switch-ons have happened: on (1), off, on (2), off, on (3), then
	/// they stay on. Clearing the danger turns them off and resets the count and timer, so the next
	/// danger starts flashing at once.
	/// </summary>
	private void BlinkByFrontLights ()
	{
		if(bikeCollisionDanger == true)
		{
			if(Time.time > lightsBlicknextIterTime)
			{
				if(frontLights_GO.activeInHierarchy == false)
				{
					frontLights_GO.SetActive(true);	
					blickCount++;			
				}
				else
				{
					if(blickCount < 3)
					{
						frontLights_GO.SetActive(false);	
					}
				}
				lightsBlicknextIterTime = Time.time + lightsBlickDelay;
			}
		}
		else
		{			
			frontLights_GO.SetActive(false);
			blickCount = 0;
			lightsBlicknextIterTime = 0;
		}
	}
	
	
	
	
	/// <summary>
	/// Handles three cases: no danger and braking, no danger and cruising, and danger outside a
	/// pursuit; danger during a pursuit leaves curSpeed untouched.
	/// </summary>
	private void BrakeSystem ()
	{
        if(bikeCollisionDanger == false)
        {
            if(needBrake == true)
            {
                lightsRear_GO.SetActive(true);
                shaftsRear_GO.SetActive(true);

                if (targetSpeed >= maxSpeed)
                {
                    targetSpeed = maxSpeed;
                }	               

				// Bands on nearestCarDistnce are checked in order. On a catch-up pursuit step with
				// distance above 20 the car matches the bike's speed; otherwise 17 or less brakes
				// to 0, 17–25 aims for 90% of targetSpeed, 25–50 for 80% of maxSpeed (20 gives
				// 16), and beyond that for maxSpeed. A pursuit step at 18 falls into the 90% band.
				// The smooth time is 4 × Time.deltaTime (2 × for the stop), so the window is a few
				// frames long.
				if(needBrakeOnPursuit == true && nearestCarDistnce > 20)
				{
					curSpeed = Mathf.SmoothDamp(curSpeed,playerControls.speed,ref curVel,4 * Time.deltaTime);	
				}					
				else if( nearestCarDistnce <= 17)
                {
                    curSpeed = Mathf.SmoothDamp(curSpeed,0,ref curVel,2 * Time.deltaTime);		
                }                             
                else if( nearestCarDistnce > 17 && nearestCarDistnce <= 25)
                {
                    curSpeed = Mathf.SmoothDamp(curSpeed,targetSpeed * 0.90f,ref curVel,4 * Time.deltaTime);		
                }
                else if( nearestCarDistnce > 25 && nearestCarDistnce <= 50)
                {
                    curSpeed = Mathf.SmoothDamp(curSpeed,maxSpeed * 0.80f,ref curVel,4 * Time.deltaTime);		
                }              
                else
                {
                    curSpeed = Mathf.SmoothDamp(curSpeed,maxSpeed,ref curVel,4 * Time.deltaTime);		
                }              
            }
            else
            {							                                                
                lightsRear_GO.SetActive(false);
                shaftsRear_GO.SetActive(false);

                // With a slow player, the target depends on pursuiteDistance, which is only
                // refreshed in a pursuit and is 0 after OnDisable (first band, maxSpeed). 250–350
                // aims for 80%, 350–500 for 60%, and beyond 500 for maxSpeed again. A Lerp factor
                // of 0.5 × deltaTime leaves about e^-0.5 ≈ 61% of the gap after one second.
                if(playerControls.curSpeedMetric < 40)
                {
                    if (pursuiteDistance <= 250)
                    {
                        curSpeed = Mathf.Lerp(curSpeed, maxSpeed, 0.5f * Time.deltaTime);
                    }
                    else if (pursuiteDistance > 250 && pursuiteDistance <= 350)
                    {
                        curSpeed = Mathf.Lerp(curSpeed, maxSpeed * 0.8f, 0.5f * Time.deltaTime);
                    }
                    else if (pursuiteDistance > 350 && pursuiteDistance <= 500)
                    {
                        curSpeed = Mathf.Lerp(curSpeed, maxSpeed * 0.6f, 0.5f * Time.deltaTime);
                    }
                    else if (pursuiteDistance > 500)
                    {
                        curSpeed = Mathf.Lerp(curSpeed, maxSpeed, 0.5f * Time.deltaTime);
                    }
                }
                else
                {
                    curSpeed = Mathf.Lerp(curSpeed, maxSpeed , 0.5f * Time.deltaTime);
                }
            }	
        }         
        else
        {
			if(playerControls.PursuitActive == false)
			{	
            	lightsRear_GO.SetActive(true);
            	shaftsRear_GO.SetActive(true);
            	curSpeed = Mathf.Lerp(curSpeed, playerControls.speed * 0.9f, 0.5f * Time.deltaTime);
			}
        }
	}
	


	
	/// <summary>
	/// Called from FixedUpdate, so it uses Time.fixedTime. Outside a pursuit, the signal for the
	/// current direction flips every 0.5 s and the other is forced off; in a pursuit both flash
	/// together.
	/// </summary>
	private void TurnLightsBlinking ()
	{
		if(playerControls.PursuitActive == false)
		{		
			if(turnLeft == true)
			{
				if(Time.fixedTime >= turnLightsNextIterationTime)
				{
					turnLigtsOn = !turnLigtsOn;
					
					if(turnLigtsOn == true)
					{				
						turningLight_L_GO.SetActive(true);	
					}
					else
					{
						turningLight_L_GO.SetActive(false);
					}
					turnLightsNextIterationTime = Time.fixedTime + turnLightsDelay;
				}
			}
			else
			{				
				turningLight_L_GO.SetActive(false);
			}
			
			if(turnRight == true)
			{
				if(Time.fixedTime >= turnLightsNextIterationTime)
				{
					turnLigtsOn = !turnLigtsOn;
					
					if(turnLigtsOn == true)
					{				
						turningLight_R_GO.SetActive(true);	
					}
					else
					{
						turningLight_R_GO.SetActive(false);
					}
					turnLightsNextIterationTime = Time.fixedTime + turnLightsDelay;
				}
			}
			else
			{				
				turningLight_R_GO.SetActive(false);
			}
		}
		else if(playerControls.PursuitActive == true)
		{
			if(Time.fixedTime >= turnLightsNextIterationTime)
			{
				turnLigtsOn = !turnLigtsOn;
				
				if(turnLigtsOn == true)
				{				
					turningLight_L_GO.SetActive(true);	
					turningLight_R_GO.SetActive(true);
				}
				else
				{
					turningLight_L_GO.SetActive(false);
					turningLight_R_GO.SetActive(false);
				}
				turnLightsNextIterationTime = Time.fixedTime + turnLightsDelay;	
			}			
		}
	}
	
	
	/// <summary>
	/// Outside a pursuit, every 15 s maxSpeed is multiplied by 0.8–1.2 and clamped to 25–60; from
	/// the default 20 even ×1.2 gives 24, so the first change lifts it to 25. In a pursuit the
	/// timer is not advanced, so this runs every frame. For 30 s after pursuitStartTime, a car
	/// ahead of the bike and under 17 units away is held at 1.025 × the lower of the player's speed
	/// and MaxSpeed, and a farther car ahead gets 2 × MaxSpeed. After that maxSpeed is set to 0.9 ×
	/// MaxSpeed.
	/// </summary>
	private void RandomSpeedChanges ()
	{		
		if(Time.time > speedChangesNextIterTime)
		{
			if(playerControls.PursuitActive == false)
			{
				float summarySpeeChaneges = Random.Range(0.8f,1.2f);
				maxSpeed *= summarySpeeChaneges;
				if(maxSpeed > 60)
				{
					maxSpeed = 60;
				}
				if(maxSpeed < 25)
				{
					maxSpeed = 25;
				}
				speedChangesNextIterTime = Time.time + speedChangesDelay;
			}
			else
			{
				if(Time.time - playerControls.pursuitStartTime < 30)
				{
					if(carSkin.transform.position.z > bikeSkin_T.position.z)
					{
						if(pursuiteDistance < 17)
						{
							if(playerControls.speed > playerControls.MaxSpeed)
							{
								curSpeed = playerControls.MaxSpeed * 1.025f;
								maxSpeed = playerControls.MaxSpeed * 1.025f;
							}
							else
							{
								curSpeed = playerControls.speed* 1.025f;
								maxSpeed = playerControls.speed * 1.025f;
							}
						}
						else
						{	
							maxSpeed = playerControls.MaxSpeed * 2.0f;
						}
					}
				}
				else
				{
					maxSpeed = playerControls.MaxSpeed * 0.9f;
				}
			}
			
		}
	}
	
	
	private void GetCurXpos ()
	{
		curXpos = transform.localPosition.x;
	}
	
	
	/// <summary>
	/// Returns the car to its starting state for the next enable. The three trigger lists are
	/// cleared here; EnvirCollTrigForTurnsPolice has no OnDisable of its own.
	/// </summary>
	private void OnDisable()
	{
		allowTurn = false;
		turnLeft = false;
		turnRight = false;
		frontLights_GO.SetActive(false);
		lightsRear_GO.SetActive(false);
		shaftsRear_GO.SetActive(false);
		turningLight_L_GO.SetActive(false);
		turningLight_R_GO.SetActive(false);
		needBrake = false;
		bikeCollisionDanger = false;
		turnLightTimer = 0;
		blickCount = 0;
		carFrontCollTriger.triggeredCars.Clear();
		envirCollTrigForTurns_L.triggeredCars.Clear();
		envirCollTrigForTurns_R.triggeredCars.Clear();
		myCollider.enabled = true;	
		carSkin.SetActive(true);	
		needBrake = false;	
		maxSpeed = maxSpeedAtStart;                
		targetSpeed = targetSpeedAtStart;
		curSpeed = curSpeedAtStart;
		// Straightens the skin and parks the look target so the car faces forward when enabled
		// again.
		carSkin.transform.localEulerAngles = Vector3.zero;
		tempT.localPosition = new Vector3(0,0,200);
		pursuiteDistance = 0;
	}
	#endregion	
	
}
