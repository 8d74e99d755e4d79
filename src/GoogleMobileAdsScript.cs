using GoogleMobileAds.Api;
using UnityEngine;

/// <summary>
/// Holds the scene's AdMob interstitial: requests it and shows it once loaded. Set in Awake, so
/// other scripts reach it from their Start through Instance.
/// </summary>
public class GoogleMobileAdsScript : MonoBehaviour
{
    public static GoogleMobileAdsScript Instance;
    public string interstitialAdID;

    private InterstitialAd interstitial;

    void Awake()
    {
        Instance = this;
    }

    public void RequestInterstitial()
    {
        interstitial = new InterstitialAd(interstitialAdID);
        AdRequest request = new AdRequest.Builder().Build();
        interstitial.LoadAd(request);
    }

    public void ShowInterstitial()
    {
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
    }
}
