using UnityEngine;

/// <summary>
/// The interstitial button: the ad is shown through UnityAdsExample.
/// </summary>
public class ShowInterstitialScript : MonoBehaviour
{
    public static ShowInterstitialScript instance;

    void Awake()
    {
        instance = this;
    }

    public void ShowInterstitialButtonClicked()
    {
        UnityAdsExample.instance.SkipableUnityAdByIronCall();
    }
}
