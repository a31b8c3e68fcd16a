using UnityEngine;
using ChartboostSDK;

/// <summary>
/// Shows a Chartboost interstitial unless RemoveAds was bought.
/// </summary>
public class chart_Ads : MonoBehaviour
{
    public static chart_Ads Instance;

    void Awake()
    {
        Instance = this;
    }

    public void ShowAds()
    {
        if (PlayerPrefs.GetInt("RemoveAds") != 1)
        {
            Chartboost.showInterstitial(CBLocation.Default);
        }
    }
}
