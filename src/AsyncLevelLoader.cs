/*
 * Preloads the "Game" scene with activation held back and lets Unity switch to it once loading
 * reaches about 90% and 2 seconds of play time have passed, or in any case 12 seconds after the
 * first Update. Start waits 2 seconds before requesting the load, and StartLoading makes the same
 * request without waiting.
 */
using UnityEngine;
using System.Collections;

public class AsyncLevelLoader : MonoBehaviour {


    public AsyncOperation asyncOperation;

    private bool doneLoadingScene;

    private float timeOutAdsTime;

    private float loadingTime = 2f;

    private bool allowStartAdsLoader = true;

    IEnumerator Start()
    {
        yield return new WaitForSeconds(2f);

        asyncOperation = Application.LoadLevelAsync("Game");
        asyncOperation.allowSceneActivation = false;

        yield return asyncOperation;

    }

    IEnumerator StartLoading()
    {
        asyncOperation = Application.LoadLevelAsync("Game");
        asyncOperation.allowSceneActivation = false;

        yield return asyncOperation;

    }

    void AllowLevelActivation()
    {
        if (Time.time > loadingTime && doneLoadingScene)
        {
            asyncOperation.allowSceneActivation = true;
        }
    }


    void Update()
    {
        if (asyncOperation != null)
        {
            if (!doneLoadingScene)
            {
                // While allowSceneActivation is false, Unity's load progress stops at 0.9 until
                // activation is allowed, so passing 0.89 is the point where loading counts as
                // done.
                if (asyncOperation.progress > 0.89f)
                {
                    doneLoadingScene = true;
                }
            }

        }

        AllowLevelActivation();


        if (allowStartAdsLoader)
        {
            allowStartAdsLoader = false;

            timeOutAdsTime = Time.time + 12f;
        }


        if (Time.time > timeOutAdsTime)
        {
            asyncOperation.allowSceneActivation = true;
        }
    }



}
