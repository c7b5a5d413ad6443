/*
 * Persistent bridge to Google Play Games through GooglePlayConnection and GooglePlayManager. It
 * connects on Start if "GPSConnectionAllowed" is saved, and shows or submits to the leaderboard
 * that matches the saved "CurGamenMode". If a show request arrives while unconnected or
 * disconnected, it starts a connection and adds an ActionPlayerConnected handler that removes
 * itself and then shows the board. Showing uses leaderboard IDs, while SubmitScore uses
 * leaderboard names.
 */
using UnityEngine;

using SA.Common.Pattern;


public class my_GooglePlayServices : MonoBehaviour {

    private const string LEADERBOARD_ID_ONE_WAY = "LEADERBOARD_ID_ONE_WAY_PLACEHOLDER";
    private const string LEADERBOARD_ID_TWO_WAYS = "LEADERBOARD_ID_TWO_WAYS_PLACEHOLDER";
    private const string LEADERBOARD_ID_POLICE_PURSUIT = "LEADERBOARD_ID_POLICE_PURSUIT_PLACEHOLDER";
    private const string LEADERBOARD_ID_TIME_TRIAL = "LEADERBOARD_ID_TIME_TRIAL_PLACEHOLDER";


    private const string LEADERBOARD_NAME_ONE_WAY = "leaderboard_best_score_one_way_traffic";


    private const string LEADERBOARD_NAME_TWO_WAYS = "leaderboard_best_score_two_ways_traffic";


    private const string LEADERBOARD_NAME_POLICE_PURSUIT = "leaderboard_best_score_police_pursuit";


    private const string LEADERBOARD_NAME_TIME_TRIAL = "leaderboard_best_score_time_trial";    


    /// <summary>
    /// Set after the first AutoConnectToGPSFromMMenu call so that later main-menu visits don't
    /// reconnect. It is never reset, so this holds for the object's lifetime.
    /// </summary>
    bool isFirsConnectionFinished;



	void Start () 
    {
        DontDestroyOnLoad(gameObject);

        // Only the key's presence is checked, not its value.
        if (PlayerPrefs.HasKey("GPSConnectionAllowed"))
        {
            GooglePlayConnection.Instance.Connect();
        }
	}


    public void ConnectToGPS()
    {
        GooglePlayConnection.Instance.Connect();
    }



    public void AutoConnectToGPSFromMMenu()
    {
        if (!isFirsConnectionFinished)
        {
            GooglePlayConnection.Instance.Connect();
            isFirsConnectionFinished = true;
        }
    }


    void ShowLeaderBoardById_ONE_WAY()
    {
        GooglePlayManager.Instance.ShowLeaderBoardById(LEADERBOARD_ID_ONE_WAY);
    }

    void ShowLeaderBoardById_TWO_WAYS()
    {
        GooglePlayManager.Instance.ShowLeaderBoardById(LEADERBOARD_ID_TWO_WAYS);
    }

    void ShowLeaderBoardById_POLICE_PURSUIT()
    {
        GooglePlayManager.Instance.ShowLeaderBoardById(LEADERBOARD_ID_POLICE_PURSUIT);
    }

    void ShowLeaderBoardById_TIME_TRIAL()
    {
        GooglePlayManager.Instance.ShowLeaderBoardById(LEADERBOARD_ID_TIME_TRIAL);
    }




    public void ShowLeaderBoard()
    {
        // Any other state, including a connection still in progress, falls to the else branch and
        // tries to show the board right away.
        if (GooglePlayConnection.State == GPConnectionState.STATE_UNCONNECTED || GooglePlayConnection.State == GPConnectionState.STATE_DISCONNECTED)
        {
            GooglePlayConnection.Instance.Connect();
            // The handler is added after Connect starts and removes itself when it runs, so the
            // board opens on the next connection.
            GooglePlayConnection.ActionPlayerConnected += OnPlayerConnectedGame;
        }
        else
        {
            // A mode string that matches none of the four modes shows nothing.
            if (PlayerPrefs.GetString("CurGamenMode") == "OneWayMode")
            {
                ShowLeaderBoardById_ONE_WAY();
            }
            else if (PlayerPrefs.GetString("CurGamenMode") == "TwoWayMode")
            {
                ShowLeaderBoardById_TWO_WAYS();
            }
            else if (PlayerPrefs.GetString("CurGamenMode") == "PolicePursuitMode")
            {
                ShowLeaderBoardById_POLICE_PURSUIT();
            }
            else if (PlayerPrefs.GetString("CurGamenMode") == "TimeTrialMode")
            {
                ShowLeaderBoardById_TIME_TRIAL();
            }
        }

    }



    public void ShowLeaderboardsUI()
    {
        if (GooglePlayConnection.State == GPConnectionState.STATE_UNCONNECTED || GooglePlayConnection.State == GPConnectionState.STATE_DISCONNECTED)
        {
            GooglePlayConnection.Instance.Connect();
            GooglePlayConnection.ActionPlayerConnected += OnPlayerConnectedMainMenu;
        }    
        else
        {
            // Opens the list of all leaderboards rather than a single mode's board.
            GooglePlayManager.Instance.ShowLeaderBoardsUI();
        }
    }




    /// <summary>
    /// Static, so it can be called without an instance. The mode is read from PlayerPrefs at submit
    /// time, so the score goes to the board of whatever mode is saved then, and an unknown mode
    /// submits nothing.
    /// </summary>
    public static void SubmitScore(int score)
    {
        if (PlayerPrefs.GetString("CurGamenMode") == "OneWayMode")
        {
           GooglePlayManager.Instance.SubmitScore(LEADERBOARD_NAME_ONE_WAY, score);
        }
        else if (PlayerPrefs.GetString("CurGamenMode") == "TwoWayMode")
        {
            GooglePlayManager.Instance.SubmitScore(LEADERBOARD_NAME_TWO_WAYS, score);
        }
        else if (PlayerPrefs.GetString("CurGamenMode") == "PolicePursuitMode")
        {
            GooglePlayManager.Instance.SubmitScore(LEADERBOARD_NAME_POLICE_PURSUIT, score);
        }
        else if (PlayerPrefs.GetString("CurGamenMode") == "TimeTrialMode")
        {
            GooglePlayManager.Instance.SubmitScore(LEADERBOARD_NAME_TIME_TRIAL, score);
        }
        
    }



    // Open Leaderboard Actions:
    void OnPlayerConnectedMainMenu()
    {
        // Unsubscribing before calling ShowLeaderboardsUI means that, if the connection is still
        // down, that call adds a single fresh handler rather than a second one.
        GooglePlayConnection.ActionPlayerConnected -= OnPlayerConnectedMainMenu;
        ShowLeaderboardsUI();
    }
  

    void OnPlayerConnectedGame()
    {
        // Removes itself first, then picks the board with the same mode checks that
        // ShowLeaderBoard uses.
        GooglePlayConnection.ActionPlayerConnected -= OnPlayerConnectedGame;

        if (PlayerPrefs.GetString("CurGamenMode") == "OneWayMode")
        {
            ShowLeaderBoardById_ONE_WAY();
        }
        else if (PlayerPrefs.GetString("CurGamenMode") == "TwoWayMode")
        {
            ShowLeaderBoardById_TWO_WAYS();
        }
        else if (PlayerPrefs.GetString("CurGamenMode") == "PolicePursuitMode")
        {
            ShowLeaderBoardById_POLICE_PURSUIT();
        }
        else if (PlayerPrefs.GetString("CurGamenMode") == "TimeTrialMode")
        {
            ShowLeaderBoardById_TIME_TRIAL();
        }
    }

}
