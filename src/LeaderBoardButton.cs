/*
 * Finds the persistent "my_GooglePlayServices" object on Start and passes ShowLeaderboard clicks
 * to its ShowLeaderBoard method.
 */
using UnityEngine;

public class LeaderBoardButton : MonoBehaviour {

    my_GooglePlayServices googlePlayServicesScr;

    // Use this for initialization
    void Start () {


        googlePlayServicesScr = GameObject.Find("my_GooglePlayServices").GetComponent<my_GooglePlayServices>();
    }
	

    public void ShowLeaderboard()
    {
        googlePlayServicesScr.ShowLeaderBoard();
    }

}
