/*
 * Persists across scenes. When started in "MainMenu" it saves Time.time as "StartGameTime", and on
 * quit it prints the seconds elapsed since that saved moment.
 */
using UnityEngine;

public class TimeTrackingAnalytics : MonoBehaviour {

	void Awake()
    {
        print("****Start Tracking on Awake****");

    }

    void Start()
    {
        DontDestroyOnLoad(gameObject);

        if (Application.loadedLevelName == "MainMenu")
        {
            PlayerPrefs.SetFloat("StartGameTime", Time.time);
        }
    }


    void OnApplicationQuit()
    {
        print("Tracked time was sent: " + (Time.time - PlayerPrefs.GetFloat("StartGameTime")));

        float wastedTime = Time.time - PlayerPrefs.GetFloat("StartGameTime");
    }

}
