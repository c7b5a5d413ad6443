/*
 * Caches the "my_GooglePlayServices" component on Start and passes SHOWLEADERBOARD clicks to its
 * ShowLeaderBoard method.
 */
using UnityEngine;

public class ShowLeaderBoardButtons : MonoBehaviour {


    my_GooglePlayServices _GPServicesScr;

	// Use this for initialization
	void Start () {

        _GPServicesScr = GameObject.Find("my_GooglePlayServices").GetComponent<my_GooglePlayServices>();
	}


    public void SHOWLEADERBOARD()
    {
        _GPServicesScr.ShowLeaderBoard();
    }

}
