// The game's two scenes, built in code as Unity would load them: the project's components with
// their inspector values, laid out as the scripts need.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Any name but MainMenu builds the play scene.
    /// </summary>
    public static void Build(string name)
    {
        if (name == "MainMenu") MainMenu();
        else PlayMode();
    }

    /// <summary>
    /// The GameObject constructor appends the object to Engine.scene, so the order of creation here
    /// is the order the host scans, finds and updates objects in.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, bool active = true, string tag = "Untagged")
    {
        var obj = new GameObject(name) { tag = tag };
        obj.transform.SetParent(parent, false);
        // An inactive object stays in the scene, but its scripts get no Awake, Start or Update
        // until it and all its parents are active.
        obj.SetActive(active);
        return obj;
    }

    static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component =>
        Make(name, parent, active).AddComponent<T>();

    static Text Label(string name, Transform parent, string text = "")
    {
        var label = Add<Text>(name, parent);
        label.text = text;
        return label;
    }

    /// <summary>
    /// Engine.Touch reads a Collider2D from both objects, so only objects made through Body can be
    /// used with hit; trigger picks OnTriggerEnter2D over the collision messages.
    /// </summary>
    static GameObject Body(GameObject obj, bool trigger)
    {
        obj.AddComponent<BoxCollider2D>().isTrigger = trigger;
        return obj;
    }

    public static void MainMenu()
    {
        // Every live script's Awake runs before any Start in a frame, so Instance is set before
        // other scripts' Start reads it.
        Add<GoogleMobileAdsScript>("Ads").interstitialAdID = "menu-interstitial";
        var menu = Add<MenuManager>("MenuManager");
        menu.rewardedAdID = "menu-rewarded";
        menu.mainMenuPanel = Make("MainMenuPanel");
        menu.bestScoreText = Label("Best", menu.mainMenuPanel.transform);
        menu.coinsText = Label("Coins", menu.mainMenuPanel.transform);
        menu.toggle = Add<Toggle>("Music", menu.mainMenuPanel.transform);
        // The listener ignores the new value and calls menu.Toggle.
        menu.toggle.onValueChanged.AddListener(isOn => menu.Toggle());

        menu.garagePanel = Make("GaragePanel", null, false);
        Transform garage = menu.garagePanel.transform;
        menu.coinsText2 = Label("GarageCoins", garage);
        menu.weaponNo = Label("WeaponNo", garage);
        menu.selectbutton = Add<Button>("Select", garage);
        menu.guns = new GameObject[4];
        // Buttons named 1 to 4 fill guns[0] to guns[3]; guns 2 to 4 also get a LockOverlay and a
        // card with an UnlockWeapons lock and a level label, so for i = 3 the card is Weapon3
        // labelled Level 3, while gun 1 has none.
        for (int i = 1; i <= 4; i++)
        {
            menu.guns[i - 1] = Add<Button>(i.ToString(), garage).gameObject;
            if (i == 1) continue;
            Make("LockOverlay", menu.guns[i - 1].transform);
            GameObject card = Make("Weapon" + i, garage);
            var unlock = Add<UnlockWeapons>("Lock", card.transform);
            unlock.gameObject.AddComponent<Image>();
            unlock.levelRequire = Label("Level", card.transform, "Level " + i).gameObject;
        }

        menu.buyPanel = Make("BuyPanel", null, false);
        Label("Price", menu.buyPanel.transform);
        Label("Message", menu.buyPanel.transform);
        menu.ResultImage = Make("ResultImage");
        Label("Notice", menu.ResultImage.transform);

        menu.loadingPanel = Make("LoadingPanel", null, false);
        // The Slider sits on the panel itself, so the state reports it as loading only while the
        // panel is active.
        var loading = menu.loadingPanel.AddComponent<loadingGamePlay>();
        loading.loadSlider = menu.loadingPanel.AddComponent<Slider>();
        loading.loadTime = 0.5f;
    }

    public static void PlayMode()
    {
        Add<GoogleMobileAdsScript>("Ads").interstitialAdID = "play-interstitial";
        var game = Add<GameManagerScript>("GameManager");
        game.rewardedAdID = "play-rewarded";
        game.musicX = Add<AudioSource>("Music").gameObject;
        game.musicX.GetComponent<AudioSource>().clip = new AudioClip { name = "Music" };
        game.clip = new AudioClip { name = "TargetBack" };

        Transform hud = Make("HUD").transform;
        game.ScoreText = Label("Score", hud);
        game.coinText = Label("Coins", hud);
        game.HighScore = Label("Best", hud);
        Text stageText = Label("Stage", hud);
        Text shotsText = Label("ShotsLeft", hud);
        // One background Image is shared by every stage's imageObj; the state line prints its
        // sprite name.
        Image background = Add<Image>("Background", hud);
        game.pausePanel = Make("PausePanel", null, false);
        game.resultPanel = Make("ResultPanel", null, false);
        game.Result_ScoreText = Label("ResultScore", game.resultPanel.transform);
        game.Result_CoinsText = Label("ResultCoins", game.resultPanel.transform);
        game.Result_BestText = Label("ResultBest", game.resultPanel.transform);
        game.ResultImage = Make("ResultImage");
        Label("Notice", game.ResultImage.transform);
        game.hurdle = Body(Make("Hurdle", tag: "Hurdel"), true);
        Body(Make("Boundary", tag: "Ending Boundary"), true).transform.position = new Vector3(0, 10, 0);

        // Bullet, mark, flash and explosion are prefabs: built like scene objects, then taken out
        // of the scene by MakePrefab so they never update or show, and copied back in by
        // Instantiate.
        GameObject bullet = Body(Make("Bullet", tag: "Bullet"), false);
        bullet.AddComponent<BulletScript>();
        bullet.AddComponent<Rigidbody2D>();
        GameObject mark = Make("BulletMark");
        GameObject flash = Make("MuzzleFlash");
        GameObject explosion = Make("Explosion");
        explosion.AddComponent<ObjectDestroyer>();
        foreach (GameObject prefab in new[] { bullet, mark, flash, explosion }) Engine.MakePrefab(prefab);
        game.fireExplosion = explosion;

        Transform guns = Make("Guns").transform;
        game.Guns = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            // Every gun starts inactive, so none of its scripts runs until a gun is turned on;
            // each has its own Muzzle child one unit up, sharing the bullet and flash prefabs.
            game.Guns[i] = Add<Animator>("Gun" + (i + 1), guns, false).gameObject;
            var muzzle = Add<FireScript>("Muzzle", game.Guns[i].transform);
            muzzle.transform.localPosition = new Vector3(0, 1, 0);
            muzzle.bullet = bullet;
            muzzle.MuzzleFlashPrefab = flash.transform;
        }

        Transform stages = Make("Stages").transform;
        Type[] spins = { typeof(RotateTarget), typeof(RRT_1), typeof(RRT_2), typeof(RRT_3), typeof(RRT_4), typeof(RRT_5), typeof(RRT_6) };
        for (int i = 0; i < spins.Length; i++)
        {
            // Only Stage1 starts active; totalFires grows by one per stage, from 2 for Stage1 to 8
            // for Stage7, and all stages share the HUD's stage and shots labels.
            var stage = Add<FireRate>("Stage" + (i + 1), stages, i == 0);
            stage.totalFires = 2 + i;
            stage.stage = stageText;
            stage.fireLeft = shotsText;
            stage.imageObj = background;
            stage.bg_sprite = new Sprite { name = "Background" + (i + 1) };
            // Each stage sets the previous one's nextLevel to itself; after the loop Stage7 is
            // linked back to Stage1.
            if (i > 0) stages.GetChild(i - 1).GetComponent<FireRate>().nextLevel = stage.gameObject;

            GameObject target = Body(Make("Target", stage.transform), false);
            target.transform.position = new Vector3(0, 5, 0);
            target.AddComponent<TagertHit>().BulletKhola = mark;
            target.AddComponent<Rigidbody2D>();
            Component spin = target.AddComponent(spins[i]);
            // The field is looked up by name on each spin type, so a type without a public field
            // speedRotate makes GetField return null and the build throw.
            spin.GetType().GetField("speedRotate").SetValue(spin, 60);
            Body(Make("Tuka", target.transform), false).AddComponent<BulletTukaHit>();
            GameObject coin = Body(Make("Coin", target.transform), true);
            coin.AddComponent<CoinTriggered>().audioSource = coin.AddComponent<AudioSource>();
            target.AddComponent<Explodable>().fragmentInEditor();
        }
        stages.GetChild(spins.Length - 1).GetComponent<FireRate>().nextLevel = stages.GetChild(0).gameObject;

        var car = Body(Make("Car", tag: "Player"), false).AddComponent<CarController>();
        car.gameObject.AddComponent<AudioSource>().enabled = false;
        car.playerHealthBar = Add<Image>("HealthBar", hud);
        // Left and right nozzles start inactive; the state lists a nozzle only while it is active.
        car.centerNoozle = Make("CenterNozzle", car.transform);
        car.leftNoozle = Make("LeftNozzle", car.transform, false);
        car.rightNoozle = Make("RightNozzle", car.transform, false);
        car.fireExplosion = explosion;
        // Eight objects all named Traffic: hit finds the newest, so it always hits the last one
        // made.
        for (int i = 0; i < 8; i++) Body(Make("Traffic", tag: "Traffic"), false);
        Body(Make("Barrier", tag: "Hurdel"), false);
        Body(Make("DoubleFire", tag: "Double Fire"), true);
        Body(Make("CarCoin", tag: "Coin"), true);
        Body(Make("Missile", tag: "Missile"), true);
    }
}
