/*
 * Drives the PlayMode scene through the host: the saved gun and HUD at start, firing, bullets on
 * targets, coins and the Tuka, stages, replay and pause, spinning targets, the car with traffic,
 * pickups and explosions, and a purchase wrapper. A shot is simulated by holding F past the fire
 * delay and then sending a collision between a bullet and a named object. Results are read from
 * Engine.scene, labels, PlayerPrefs, Time.timeScale and printed lines.
 */
using System;
using System.Linq;
using GoogleMobileAds.Android;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class PlayTests : GameTest
{
    static int Bullets() => Engine.scene.Count(g => g.tag == "Bullet");

    /// <summary>
    /// Each round fires one bullet and then reports it touching the named object, so times is the
    /// number of hits.
    /// </summary>
    static void ShootAt(string name, int times = 1)
    {
        for (int i = 0; i < times; i++)
        {
            Shoot();
            Run("hit Bullet " + name);
        }
    }

    [Fact]
    public void StartHoldsTheSavedGunAndShowsTheHud()
    {
        PlayerPrefs.SetInt("WeaponHold", 3);
        PlayerPrefs.SetInt("HighScore", 5);
        PlayerPrefs.SetInt("Coins", 30);
        Host.Start("PlayMode");
        Assert.Equal((true, false), (IsOpen("Gun3"), IsOpen("Gun1")));
        Assert.Equal(1, Count("sound: Music"));
        Assert.Equal(("0", "30", "5"), (Shown("Score"), Shown("Coins"), Shown("Best")));
    }

    [Fact]
    public void HoldingFFiresOneBulletAPressThatFliesUpToTheBoundary()
    {
        Host.Start("PlayMode");
        // No bullet appears within 0.9 seconds of pressing F; one appears by 1.1, together with
        // the muzzle flash.
        Run("press F", "wait 0.9");
        Assert.Equal(0, Bullets());
        Run("wait 0.2");
        Assert.Equal((1, true), (Bullets(), IsOpen("MuzzleFlash")));
        float y = Find("Bullet").transform.position.y;
        // In 0.3 seconds the flash goes and the bullet rises 1.5 units, which is 5 units a second.
        Run("wait 0.3");
        Assert.False(IsOpen("MuzzleFlash"));
        Assert.Equal(y + 1.5f, Find("Bullet").transform.position.y, 2);
        Run("wait 1.5");
        // Holding F another 1.5 seconds fires no second bullet; only a fresh press does.
        Assert.Equal(1, Bullets());
        Run("release F");
        Shoot();
        Assert.Equal(2, Bullets());
        Run("hit Bullet Boundary");
        Assert.Equal(1, Bullets());
    }

    [Fact]
    public void ABulletOnTheTargetScoresLeavesAMarkAndSnapsBack()
    {
        Host.Start("PlayMode");
        Transform target = Find("Target").transform;
        ShootAt("Target");
        // One target hit scores 1, raises the saved best to 1, leaves one shot and removes the
        // bullet.
        Assert.Equal(("1", "1", 1, 0), (Shown("Score"), Shown("ShotsLeft"), PlayerPrefs.GetInt("HighScore"), Bullets()));
        Assert.Contains(Enumerable.Range(0, target.childCount), i => target.GetChild(i).name == "BulletMark(Clone)");
        target.position = new Vector3(1, 1, 0);
        Run("wait 0.1");
        Assert.Equal(5f, target.position.y);
    }

    [Fact]
    public void UsingAStagesShotsStartsTheNextStage()
    {
        Host.Start("PlayMode");
        ShootAt("Target", 2);
        // Two hits use up stage 1's shots. The short wait lets the stage change run, giving stage
        // 2 three shots and its own background.
        Run("wait 0.02");
        Assert.Equal(("2", "3", "Background2"), (Shown("Stage"), Shown("ShotsLeft"), Find("Background").GetComponent<Image>().sprite.name));
        Assert.False(IsOpen("Stage1"));
    }

    [Fact]
    public void AStageDoesNotAdvanceOnceTheRunEnded()
    {
        Host.Start("PlayMode");
        ShootAt("Tuka");
        // After the Tuka ends the run, even the shot count that two hits reach above leaves stage
        // 1 showing.
        FireRate.fireCount = 2;
        Run("wait 0.1");
        Assert.True(IsOpen("Stage1"));
    }

    [Fact]
    public void ABulletOnACoinPays20()
    {
        Host.Start("PlayMode");
        ShootAt("Coin");
        Assert.Equal((20, 1, false), (PlayerPrefs.GetInt("Coins"), Count("sound: Coin"), IsOpen("Coin")));
    }

    [Fact]
    public void TheTukaEndsTheRunAndAddsItsScoreToOverallScore()
    {
        PlayerPrefs.SetInt("OverallScore", 4);
        Host.Start("PlayMode");
        // Three target hits are followed by the Tuka, and the score of 3 added to the saved 4
        // gives 7. The target breaks into ten active fragments; a second later the result panel
        // shows with time stopped and one interstitial.
        ShootAt("Target", 3);
        ShootAt("Tuka");
        Assert.Equal((false, false), (IsOpen("Target"), Find("Hurdle").GetComponent<BoxCollider2D>().isTrigger));
        Assert.Equal(10, Engine.scene.Count(g => g.name == "Target fragment" && g.activeInHierarchy));
        Run("wait 1");
        Assert.Equal((true, "3", 0f), (IsOpen("ResultPanel"), Shown("ResultScore"), Time.timeScale));
        Assert.Equal((7, 1), (PlayerPrefs.GetInt("OverallScore"), Count("ad: AdMob interstitial")));
    }

    [Fact]
    public void ReplaySpends100CoinsToContinue()
    {
        Host.Start("PlayMode");
        ShootAt("Target");
        ShootAt("Tuka");
        Run("wait 1", "tap Replay");
        Assert.Equal((true, 0f), (IsOpen("ResultPanel"), Time.timeScale));
        PlayerPrefs.SetInt("Coins", 150);
        // With 150 coins, Replay takes 100 and leaves 50. It restarts time, makes the hurdle a
        // trigger again and leaves 2 shots. The target returns, with its sound, within 2 seconds.
        Run("tap Replay");
        Assert.Equal((50, false, 1f), (PlayerPrefs.GetInt("Coins"), IsOpen("ResultPanel"), Time.timeScale));
        Assert.Equal((true, "2"), (Find("Hurdle").GetComponent<BoxCollider2D>().isTrigger, Shown("ShotsLeft")));
        Run("wait 2");
        Assert.Equal((true, 1), (IsOpen("Target"), Count("sound: TargetBack")));
    }

    [Fact]
    public void PauseResumeRateUsRestartAndMainMenu()
    {
        Host.Start("PlayMode");
        Run("tap PausePanelFunc");
        Assert.Equal((0f, true, 1), (Time.timeScale, IsOpen("PausePanel"), Count("ad: AdMob interstitial")));
        Run("tap ResumeFunc", "tap RateUs");
        Assert.Equal((1f, false), (Time.timeScale, IsOpen("PausePanel")));
        Assert.Equal(1, Count("open: https://play.google.com/store/apps/details?id=com.mellerel.gun.shooting.real.gun.shooter.game2d"));
        // Holding the old instance shows that Restart builds a new GameManagerScript instead of
        // keeping the first.
        GameManagerScript manager = GameManagerScript.instance;
        Run("tap Restart");
        Assert.Equal("PlayMode", Engine.sceneName);
        Assert.NotSame(manager, GameManagerScript.instance);
        Run("tap MainMenu");
        Assert.Equal("MainMenu", Engine.sceneName);
    }

    [Fact]
    public void ARewardedVideoAfterTheMenuPaysOnce()
    {
        Host.Start("MainMenu");
        // Enters PlayMode from the menu and restarts twice before the rewarded ad. The ad still
        // pays 100 coins only once across those scene loads.
        Run("tap Garage", "tap SelectButton", "wait 2", "tap Restart", "tap Restart", "tap ShowRewardedAdInGunSelection");
        Assert.Equal(("PlayMode", 100), (Engine.sceneName, PlayerPrefs.GetInt("Coins")));
        Assert.Equal(Color.green, Find("Notice").GetComponent<Text>().color);
        Run("wait 1");
        Assert.False(IsOpen("ResultImage"));
    }

    /// <summary>
    /// Gives the signed angle in degrees about z from one rotation to the other. For a pure z turn
    /// by θ, d is (0, 0, sin θ/2, cos θ/2), so Atan2 gives θ/2 in radians and ×360/π gives θ. The
    /// remainder then folds it into −180..180. For 90°, z = w ≈ 0.707 and Atan2 = π/4, so the
    /// result is 90.
    /// </summary>
    static double Turn(Quaternion from, Quaternion to)
    {
        Quaternion d = Quaternion.Inverse(from) * to;
        return Math.IEEERemainder(Math.Atan2(d.z, d.w) * 360 / Math.PI, 360);
    }

    /// <summary>
    /// Activates only the given child of Stages and returns the first child of that stage's first
    /// child, the object whose spin is measured.
    /// </summary>
    static Transform Activate(int stage)
    {
        Transform stages = Find("Stages").transform;
        for (int i = 0; i < stages.childCount; i++) stages.GetChild(i).gameObject.SetActive(i == stage);
        return stages.GetChild(stage).GetChild(0);
    }

    [Fact]
    public void EachTargetTurnsAsItsCommentSays()
    {
        Host.Start("PlayMode");
        // RotateTarget, RRT_1, RRT_3, RRT_4 and RRT_6 pick a speed from where the quaternion's z is.
        var spins = new (int stage, float from, float speed)[]
        {
            (0, 0, 60), (1, -120, 150), (1, 0, 60), (3, 0, 60), (3, -170, 10),
            (4, -170, 10), (4, 60, 280), (4, 0, 60), (6, -170, 10), (6, 60, 60), (6, 0, 280),
        };
        // Each row is a stage index, a start angle in degrees and an expected speed in degrees per
        // second. The test expects one Engine.Step to turn the target by speed × fixedDeltaTime,
        // checked to two decimals.
        foreach (var (stage, from, speed) in spins)
        {
            Transform target = Activate(stage);
            target.rotation = Quaternion.Euler(0, 0, from);
            Engine.Step();
            Assert.Equal(speed * Time.fixedDeltaTime, Turn(Quaternion.Euler(0, 0, from), target.rotation), 2);
        }
        // RRT_2 jumps to -x once x reaches 200; RRT_5 turns to ten times x.
        Transform swing = Activate(2);
        // After 4 seconds the swinging target sits at −240°, and after 3.5 more the other target
        // sits at 2100°. Turn folds whole turns, so 2100° matches 300°.
        Run("wait 4");
        Assert.Equal(0, Turn(Quaternion.Euler(0, 0, -240), swing.rotation), 1);
        Transform blur = Activate(5);
        Run("wait 3.5");
        Assert.Equal(0, Turn(Quaternion.Euler(0, 0, 2100), blur.rotation), 1);
    }

    [Fact]
    public void AnExplosionRemovesItselfAfterTwoSeconds()
    {
        Host.Start("PlayMode");
        // A missile on the car removes the car and leaves an explosion that lasts between 1.9 and
        // 2.1 seconds.
        Run("hit Car Missile");
        Assert.Equal((false, true), (IsOpen("Car"), IsOpen("Explosion")));
        Run("wait 1.9");
        Assert.True(IsOpen("Explosion"));
        Run("wait 0.2");
        Assert.False(IsOpen("Explosion"));
    }

    [Fact]
    public void TrafficTakesHealthUntil5PercentThenTheCarBlowsUp()
    {
        Advertisement.Initialize("test-game");
        Host.Start("PlayMode");
        int traffic = Engine.scene.Count(g => g.name == "Traffic");
        Run("hit Car Traffic");
        Image health = Find("HealthBar").GetComponent<Image>();
        // One traffic hit takes the health bar from 1 to 0.82, removes that traffic object and
        // leaves an explosion.
        Assert.Equal(0.82f, health.fillAmount, 3);
        Assert.Equal((traffic - 1, true), (Engine.scene.Count(g => g.name == "Traffic"), IsOpen("Explosion")));
        // At 0.04, under 5%, the next hit blows up the car, and the result panel is open a second
        // later with a Unity Ads video.
        health.fillAmount = 0.04f;
        Run("hit Car Traffic", "wait 1");
        Assert.Equal((false, true, 1), (IsOpen("Car"), IsOpen("ResultPanel"), Count("ad: Unity Ads video")));
    }

    [Fact]
    public void PickupsSwapNozzlesAndSoundAndAHurdelEndsTheRun()
    {
        Host.Start("PlayMode");
        // DoubleFire swaps the centre nozzle for left and right ones and turns on the car's audio
        // source, which is off again within 0.3 seconds.
        Run("hit Car DoubleFire");
        Assert.Equal((false, true, true), (IsOpen("CenterNozzle"), IsOpen("LeftNozzle"), IsOpen("RightNozzle")));
        Assert.True(Find("Car").GetComponent<AudioSource>().enabled);
        Run("wait 0.3");
        Assert.False(Find("Car").GetComponent<AudioSource>().enabled);
        // Ten seconds and a CarCoin later, the centre nozzle is back and the coin is gone; a
        // barrier then ends the run.
        Run("wait 10", "hit Car CarCoin");
        Assert.Equal((true, false, false), (IsOpen("CenterNozzle"), IsOpen("LeftNozzle"), IsOpen("CarCoin")));
        Run("hit Car Barrier", "wait 1");
        Assert.Equal((false, true), (IsOpen("Car"), IsOpen("ResultPanel")));
    }

    class JavaPurchase
    {
        public int resolution = -1;
        public string getProductId() => "gun4";
        public void recordResolution(int value) => resolution = value;
    }

    [Fact]
    public void PurchaseForwardsToTheJavaObject()
    {
        var java = new JavaPurchase();
        var purchase = new CustomInAppPurchase(new AndroidJavaObject(java));
        Assert.Equal("gun4", purchase.ProductId);
        // The resolution reaches the wrapped object as the enum's integer value.
        purchase.RecordResolution(PurchaseResolutionType.Invalid);
        Assert.Equal((int)PurchaseResolutionType.Invalid, java.resolution);
    }
}
