/*
 * Keeps one persistent ad manager that shows Unity Ads in answer to three static AceEvents events:
 * a plain ad, a rewarded video, and a readiness check whose result is written into static flags on
 * two UI classes. A rewarded video reports back through HandleShowResult, and only a finished one
 * goes on to playerWatchedVideo. That method adds currency when the active scene's name contains
 * MainMenu and then asks a WatchVideo object to restart the player.
 */
using UnityEngine;
using System;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
public class AdManager : MonoBehaviour
{

    public string unityADsID = "put your id here";

    /// <summary>
    /// Currency added per finished rewarded video, and only in a scene whose name contains
    /// MainMenu.
    /// </summary>
    int currencyAmountToAward = 50;
    void OnEnable()
    {
        // A second manager, as from its scene loaded again, destroys itself.
        if (FindObjectsOfType<AdManager>().Length > 1)
        {
            Destroy(gameObject);
            return;
        }
        AceEvents.showAdd += ShowAd;
        AceEvents.showVideo += ShowRewardedAd;
        AceEvents.CheckIfVideoAvailable += CheckIfVideoAvailable;
        Advertisement.Initialize(unityADsID);
        // Keeps the surviving manager across scene loads so its event subscriptions stay live.
        DontDestroyOnLoad(gameObject);

    }
    /// <summary>
    /// Removing a handler that was never added, as for a destroyed duplicate, leaves the event
    /// unchanged.
    /// </summary>
    void OnDisable(){

     AceEvents.showAdd -= ShowAd;
        AceEvents.showVideo -= ShowRewardedAd;
        AceEvents.CheckIfVideoAvailable -= CheckIfVideoAvailable;
    }

    void CheckIfVideoAvailable(object obj, EventArgs args)
    {
        // Both screens get the readiness of the rewarded placement that ShowRewardedAd shows.
        Ace_InGameUiController.isVideoAvailable = isVideoAdAvailable();
        WatchvideotoGetcoins.isVideoAvailable = isVideoAdAvailable();
    }



    private bool isVideoAdAvailable()
    {
        return Advertisement.IsReady("rewardedVideoZone");
    }
    public void ShowAd(object obj, EventArgs args)
    {

        Debug.Log("Showing ad");
        // Uses the default placement, unlike the rewarded path, and does nothing when that
        // placement is not ready.
        if (Advertisement.IsReady())
        {
            
            Advertisement.Show();
        }
    }

    public void ShowRewardedAd(object obj, EventArgs args)
    {
        if (Advertisement.IsReady("rewardedVideoZone"))
        {
            // The outcome arrives in HandleShowResult, so any reward waits until the video has
            // ended.
            var options = new ShowOptions { resultCallback = HandleShowResult };

            Advertisement.Show("rewardedVideoZone", options);
        }
    }

    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
              Debug.Log("The ad was successfully shown.");
                playerWatchedVideo();
                //Reward the user for watching the ad to completion.
                break;
            case ShowResult.Skipped:
                    Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");

                break;
        }
    }
    void playerWatchedVideo(){

        Debug.Log("********user watched complete video ***");

      if(SceneManager.GetActiveScene().name.Contains("MainMenu")){
              TotalCurrency.Static.AddCurrency(currencyAmountToAward);

      }
        try{
            // Without a WatchVideo object in the scene, FindObjectOfType returns null, the call
            // throws, and the exception is only logged.
            FindObjectOfType<WatchVideo>().PlayerRestart();
        }catch(Exception e){Debug.Log(e.ToString());}
    }
   

}
