/*
 * Drives the MainMenu scene through the host and checks the saved values it shows, the music
 * toggle, buying and selecting guns, rewarded and interstitial ads, store links, quitting and the
 * timed load into PlayMode. Each test seeds PlayerPrefs before Host.Start, because the scene reads
 * them as it starts. It then sends tap, toggle and wait commands and reads labels, open objects,
 * saved values and printed lines.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void StartShowsSavedValuesAndMusicState()
    {
        PlayerPrefs.SetInt("HighScore", 7);
        PlayerPrefs.SetInt("Coins", 50);
        PlayerPrefs.SetString("Music", "Off");
        Host.Start("MainMenu");
        Assert.Equal(("7", "50"), (Shown("Best"), Shown("Coins")));
        // A saved "Off" leaves the toggle off and the volume at zero, although GameTest set the
        // volume to one.
        Assert.False(Find("Music").GetComponent<Toggle>().isOn);
        Assert.Equal(0f, AudioListener.volume);
    }

    [Fact]
    public void MusicToggleSetsVolumeAndSavesIt()
    {
        Host.Start("MainMenu");
        // Toggle.isOn calls its listeners only on a real change, so each toggle flips once: from
        // on to off and muted, then back.
        Run("toggle");
        Assert.Equal((0f, "Off"), (AudioListener.volume, PlayerPrefs.GetString("Music")));
        Run("toggle");
        Assert.Equal((1f, "On"), (AudioListener.volume, PlayerPrefs.GetString("Music")));
    }

    [Fact]
    public void SelectWeaponHoldsUnlockedGunsAndPricesLockedOnes()
    {
        PlayerPrefs.SetString("Weapon4", "Unlocked");
        Host.Start("MainMenu");
        // Weapon 4 is unlocked, so selecting it holds it. Locked weapon 3 opens the buy panel with
        // its price and leaves the held number at 4.
        Run("tap Garage", "tap SelectWeapon 4", "tap SelectWeapon 3");
        Assert.Equal(("4", "2000"), (Shown("WeaponNo"), Shown("Price")));
        Assert.True(IsOpen("BuyPanel"));
    }

    [Fact]
    public void BuyWeaponNeedsThePriceInCoins()
    {
        Host.Start("MainMenu");
        // A fresh PlayerPrefs file holds no coins, so buying fails.
        Run("tap Garage", "tap SelectWeapon 2", "tap BuyWeapon");
        Assert.Equal(("Not Enough Coins", Color.red), (Shown("Message"), Find("Message").GetComponent<Text>().color));
        Run("wait 1");
        Assert.False(IsOpen("BuyPanel"));
        PlayerPrefs.SetInt("Coins", 1500);
        // With 1500 coins, weapon 2 costs 1000 and leaves 500. The gun's first child is switched
        // off and the panel closes a second later.
        Run("tap SelectWeapon 2", "tap BuyWeapon");
        Assert.Equal(("500", "Unlocked Successfully", Color.green), (Shown("Coins"), Shown("Message"), Find("Message").GetComponent<Text>().color));
        Assert.Equal("Unlocked", PlayerPrefs.GetString("Weapon2"));
        Assert.False(Find("2").transform.GetChild(0).gameObject.activeSelf);
        Run("wait 1");
        Assert.False(IsOpen("BuyPanel"));
    }

    [Fact]
    public void UnlockedGunsLoseTheirLockAndLevelLabel()
    {
        PlayerPrefs.SetString("Weapon3", "Unlocked");
        Host.Start("MainMenu");
        Run("tap Garage");
        // A locked gun keeps both children; an unlocked one has one left, switched off.
        Assert.Equal(2, Find("Weapon2").transform.childCount);
        Transform unlocked = Find("Weapon3").transform;
        Assert.Equal(1, unlocked.childCount);
        Assert.False(unlocked.GetChild(0).gameObject.activeSelf);
    }

    [Fact]
    public void RewardedAdTriesUnityAdsThenAdMobElseSaysSorry()
    {
        Application.internetReachability = NetworkReachability.NotReachable;
        Host.Start("MainMenu");
        Run("tap ShowRewardedAdInGunSelection");
        Assert.Equal(("Sorry, the ad is not available", Color.red), (Shown("Notice"), Find("Notice").GetComponent<Text>().color));
        Run("wait 1.5");
        Assert.True(IsOpen("ResultImage"));
        Run("wait 0.5");
        Assert.False(IsOpen("ResultImage"));

        // Back online with Unity Ads initialised, the same button plays its rewarded video and
        // pays 100 coins.
        Run("online");
        Advertisement.Initialize("test-game");
        Run("tap ShowRewardedAdInGunSelection");
        Assert.Equal((1, 100, Color.green), (Count("ad: Unity Ads rewardedVideo"), PlayerPrefs.GetInt("Coins"), Find("Notice").GetComponent<Text>().color));

        // With Unity Ads off again, the reloaded menu falls back to AdMob, and the coins kept in
        // PlayerPrefs reach 200.
        Advertisement.Initialize(null);
        Host.Start("MainMenu");
        Run("tap ShowRewardedAdInGunSelection");
        Assert.Equal((1, 200), (Count("ad: AdMob rewarded video"), PlayerPrefs.GetInt("Coins")));
    }

    [Fact]
    public void MenuButtonsShowAdsOpenTheStoreAndQuit()
    {
        bool quit = false;
        Action onQuit = () => quit = true;
        // Application.quitting is static, so the handler is removed before the assertions, where a
        // failure would otherwise leave it attached.
        Application.quitting += onQuit;
        Host.Start("MainMenu");
        Run("tap PlayAdd", "tap PlayAdd", "tap QuitPanel", "tap MoreGames", "tap RateUs", "tap Quit");
        Application.quitting -= onQuit;
        Assert.Equal((2, 1), (Count("ad: AdMob interstitial"), Count("ad: Heyzap interstitial")));
        Assert.Equal(1, Count("open: https://play.google.com/store/apps/dev?id=0000000000000000000"));
        Assert.Equal(1, Count("open: https://play.google.com/store/apps/details?id=com.mellerel.gun.shooting.real.gun.shooter.game2d"));
        Assert.True(quit);
    }

    [Fact]
    public void SelectButtonLoadsPlayModeAfterOneInterstitial()
    {
        Host.Start("MainMenu");
        Run("tap Garage", "tap SelectButton");
        // The loading panel replaces the garage at once. Its slider is near half after 1 second,
        // so it fills over about 2.
        Assert.Equal((false, true), (IsOpen("GaragePanel"), IsOpen("LoadingPanel")));
        Run("wait 1");
        Assert.InRange(Find("LoadingPanel").GetComponent<Slider>().value, 0.45f, 0.55f);
        // The single interstitial comes between 1 and 1.5 seconds, while MainMenu is still loaded.
        // PlayMode follows by 2 seconds with no second ad.
        Assert.Equal(0, Count("ad: AdMob interstitial"));
        Run("wait 0.5");
        Assert.Equal((1, "MainMenu"), (Count("ad: AdMob interstitial"), Engine.sceneName));
        Run("wait 0.5");
        Assert.Equal((1, "PlayMode"), (Count("ad: AdMob interstitial"), Engine.sceneName));
    }
}
