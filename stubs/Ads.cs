// Stand-ins for the ad SDKs (Google Mobile Ads, Unity Ads, Heyzap): no ad network is reached. An ad
// fills only while the device is online; showing one prints which ad showed.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }

        internal static bool Fills(string adUnitId) => Application.online && !string.IsNullOrEmpty(adUnitId);
    }

    public class Reward : EventArgs
    {
    }

    public class RewardBasedVideoAd
    {
        bool loaded;

        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();

        public event EventHandler<Reward> OnAdRewarded;

        /// <summary>
        /// In this stub the ad is loaded as soon as LoadAd returns, whenever the device is online
        /// and the id is not empty, while the real SDK loads over the network and reports later.
        /// </summary>
        public void LoadAd(AdRequest request, string adUnitId) => loaded = AdRequest.Fills(adUnitId);
        public bool IsLoaded() => loaded;

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Console.WriteLine("ad: AdMob rewarded video");
            OnAdRewarded?.Invoke(this, new Reward());
        }
    }

    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;

        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

        public void LoadAd(AdRequest request) => loaded = AdRequest.Fills(adUnitId);
        public bool IsLoaded() => loaded;

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Console.WriteLine("ad: AdMob interstitial");
        }
    }

    public interface ICustomInAppPurchase
    {
        string ProductId { get; }
        void RecordResolution(PurchaseResolutionType resolution);
    }

    public enum PurchaseResolutionType { Success, Failure, Invalid, Canceled }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        static string gameId;

        /// <summary>Unity's settings do this in the game; the host does it when given a game id.</summary>
        public static void Initialize(string gameId) => Advertisement.gameId = gameId;

        public static bool IsReady() => IsReady(null);
        public static bool IsReady(string placementId) => !string.IsNullOrEmpty(gameId) && Application.online;

        public static void Show() => Show("video", null);

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Console.WriteLine("ad: Unity Ads " + placementId);
            // Every show reports Finished in this stub, whereas Unity Ads reports Skipped or
            // Failed when the player skips or the show fails.
            showOptions?.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}

namespace Heyzap
{
    public static class HeyzapAds
    {
        public const int FLAG_NO_OPTIONS = 0;
        internal static bool started;

        public static void Start(string publisherId, int options) => started = true;
    }

    public static class HZInterstitialAd
    {
        public static void Show()
        {
            if (HeyzapAds.started && Application.online) Console.WriteLine("ad: Heyzap interstitial");
        }
    }
}
