/*
 * Orbits the main camera around the reflective basement about the world Y axis every frame, at a
 * default speed of 2 degrees per second. On the main menu or garage page, a horizontal touch drag
 * speeds the spin up and sets its direction. While the finger moves, the speed follows the size of
 * the drag; after release it eases down and snaps back to the default once it falls to it.
 */
using UnityEngine;

public class CameraRotationController : MonoBehaviour {

    [SerializeField]
    private MainMenuUIController mainMenuUIController;

    [SerializeField]
    private Transform mainCamera_T;

    private float curCamVelX;

    private float defaultCamVelX = 2f;

    private bool isPlayerRotateCam;

    private float xCamDir = -1f;

    [SerializeField]
    private Transform reflectiveBasement_T;

    private float curMousePosX;

    private float prevMousePosX;


    private float curTouchPosX;

    private float prevTouchPosX;

    // Use this for initialization
    void Start () {

        curCamVelX = defaultCamVelX;
	    
	}
	
	// Update is called once per frame
	void Update () {

	    
        float deltaPosX = 0f;


        if (mainMenuUIController.IsMainMenuActive || mainMenuUIController.IsGaragePageActive)
        {

            if (Input.touchCount > 0)
            {
                Touch touchObj = Input.GetTouch(0);

                // Any phase other than Moved, including Stationary, ends the player's control, so
                // a finger held still lets the speed start to decay.
                if (touchObj.phase != TouchPhase.Moved)
                {
                    isPlayerRotateCam = false;
                }


                switch (touchObj.phase)
                {
                    case TouchPhase.Began:
                        {

                           
                            prevTouchPosX = touchObj.position.x;

                         
                            break;
                        }



                    case TouchPhase.Moved:
                        {

                            deltaPosX = Mathf.Abs(Input.GetTouch(0).deltaPosition.x);

                            curTouchPosX = touchObj.position.x;

                            isPlayerRotateCam = true;

                            // When the two positions are equal, neither branch runs and the
                            // previous direction is kept.
                            if (curTouchPosX > prevTouchPosX)
                            {
                                xCamDir = 1f;
                            }
                            else if (curTouchPosX < prevTouchPosX)
                            {
                                xCamDir = -1f;
                            }


                            prevTouchPosX = curTouchPosX;


                            break;
                        }

                }



            }


        }


        if (!isPlayerRotateCam)
        {
            // Lerping toward 0 at rate deltaTime*0.5 slows the spin gradually. Once the speed is
            // at or below the default, it is reset to exactly 2.
            if (curCamVelX > defaultCamVelX)
            {
                curCamVelX = Mathf.Lerp(curCamVelX, 0f, Time.deltaTime * 0.5f);
            }
            else
            {
                curCamVelX = defaultCamVelX;
            }
        }
        else if (mainMenuUIController.IsMainMenuActive || mainMenuUIController.IsGaragePageActive)
        {
            // Blends quickly toward 2 + 10 × the drag's pixel delta; for example, a 5-pixel move
            // gives a target of 52. When deltaTime is 0.01 or more, Lerp's clamped t reaches the
            // target in a single frame.
            curCamVelX = Mathf.Lerp(curCamVelX, defaultCamVelX + (deltaPosX * 10f), Time.deltaTime * 100f);
        }



        if (curCamVelX > 120f)
        {
            curCamVelX = 120f;
        }


        mainCamera_T.RotateAround(reflectiveBasement_T.position, Vector3.up, xCamDir * curCamVelX * Time.deltaTime);

	}
}
