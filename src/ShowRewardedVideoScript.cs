using UnityEngine;

/// <summary>
/// The rewarded video button: the ad is shown through UnityAdsExample, which grants the reward.
/// </summary>
public class ShowRewardedVideoScript : MonoBehaviour
{
    public static ShowRewardedVideoScript instance;

    void Awake()
    {
        instance = this;
    }

    public void ShowRewardedVideoButtonClicked()
    {
        UnityAdsExample.instance.ShowRewardedAd();
    }
}
