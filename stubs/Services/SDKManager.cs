// Stand-in for the ads SDK manager: shows nothing, and no ad is ever watched.
public class SDKManager
{
    public enum InterstitialAdsType
    {
        InterstitialHouseAd
    }

    static SDKManager instance = new SDKManager();

    public static SDKManager Instance()
    {
        return instance;
    }

    public void ShowInterstitialAds(InterstitialAdsType type)
    {
    }

    /// <summary>
    /// Never calls back: no reward video is ever watched here.
    /// </summary>
    public void ShowRewardVideo(System.Action onRewarded)
    {
    }
}
