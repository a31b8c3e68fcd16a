/*
 * Routes ad requests from UI buttons and grants the reward that matches the button that asked.
 * buttonIndexShow stores the button index in PlayerPrefs under "btnindex" and hands off to
 * ShowRewardedVideoScript. ShowRewardedAd plays the "rewardedVideo" placement directly, and its
 * callback HandleShowResult reads the stored index back to decide what to do. Finished videos
 * reach ShowRewards, which maps the index to a MissionManager action. Index 5 (free mode) also
 * runs when the ad is skipped, fails or is not ready. Awake sets the static instance, so the most
 * recently awakened copy is the one reached through it.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsExample : MonoBehaviour
{

    public static UnityAdsExample instance;
   
    /// <summary>
    /// Reflects the latest show attempt: true if an ad was ready, false if none was.
    /// </summary>
    public bool AdAvailable = true;
    int totalCash;
    public static bool iscontinueads;
    public int buttonIndex;
    void Awake()
    {
        instance = this;
    }

    public void ShowRewardedAd()
    {
        try
        {
            if (Advertisement.IsReady("rewardedVideo"))
            {
                AdAvailable = true;
                var options = new ShowOptions { resultCallback = HandleShowResult };
                Advertisement.Show("rewardedVideo", options);
            }

            else
            {
                AdAvailable = false;
                if (PlayerPrefs.GetInt("btnindex") == 5)
                {
                    MissionManager.instance.FreeModeCall();
                }

            }
        }
        catch (Exception ex)
        {

            Debug.Log(ex.Message);
        }

    }
    
    public void SkipableVideo()
    {
        // Interstitials are skipped entirely when the RemoveAds preference equals 1.
        if (PlayerPrefs.GetInt("RemoveAds")!=1) {
            ShowInterstitialScript.instance.ShowInterstitialButtonClicked();

        }
    }

    public void SkipableUnityAdByIronCall()
    {
        try
        {
            // Uses the default placement with no result callback, so this path never grants a
            // reward.
            if (Advertisement.IsReady())
            {
                AdAvailable = true;
                Advertisement.Show();
            }

            else
            {
                AdAvailable = false;
            }
        }
        catch (Exception ex)
        {

            Debug.Log(ex.Message);
        }

    }




    public void buttonIndexShow(int index)
    {
        
        buttonIndex = index;
        // Kept in PlayerPrefs as well as the field, because HandleShowResult and ShowRewards read
        // the index from PlayerPrefs rather than from buttonIndex.
        PlayerPrefs.SetInt("btnindex", index);
        ShowRewardedVideoScript.instance.ShowRewardedVideoButtonClicked();
    }

    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                ShowRewards();

                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                if (PlayerPrefs.GetInt("btnindex") == 5)
                {
                    MissionManager.instance.FreeModeCall();
                }
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                if (PlayerPrefs.GetInt("btnindex") == 5)
                {
                    MissionManager.instance.FreeModeCall();
                }
                break;
        }
    }
    public void ContinueLevel(bool isContinueBtn)
    {
        iscontinueads = isContinueBtn;
    }

    public void ShowRewards()
    {
        try
        {
            // Indices 0, 1 and 6 each add 500 currency, and 6 also reselects the current level and
            // hides the free-coin UI. An index outside 0 to 6 grants nothing. An exception thrown
            // by MissionManager is only logged.
            if (PlayerPrefs.GetInt("btnindex") == 0)
            {

                MissionManager.instance.UpdateCurrency(500);
            }

            else if (PlayerPrefs.GetInt("btnindex") == 1)
            {

                MissionManager.instance.UpdateCurrency(500);
            }
            else if (PlayerPrefs.GetInt("btnindex") == 2)
            {

                MissionManager.instance.ContinueHealth();
            }
           
            else if (PlayerPrefs.GetInt("btnindex") == 3)
            {

                MissionManager.instance.LastPointUpdate();
            }

            else if (PlayerPrefs.GetInt("btnindex") == 4)
            {
                MissionManager.instance.DoubleReward();
            }
            else if (PlayerPrefs.GetInt("btnindex") == 5)
            {
                MissionManager.instance.FreeModeCall();
            }
           else if (PlayerPrefs.GetInt("btnindex") == 6)
            {
                MissionManager.instance.UpdateCurrency(500);
                MissionManager.instance.SelectLevel(MissionManager.instance.LevelNum);
                UIManager.Instance.FreeCoinActive(false);

            }


        }
        catch (System.Exception ex)
        {

            Debug.Log(ex.Message);
        }



    }

}
