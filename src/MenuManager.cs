/*
 * Drives the main menu. It shows the saved best score and coins, keeps the music toggle in step
 * with the Music preference, and sells or selects weapons through a buy panel. A lock overlay is
 * the first child of each gun button: SelectWeapon opens the buy panel while it is active,
 * BuyWeapon spends coins and saves an Unlocked flag, and Update hides the overlay once the flag
 * exists. Rewarded ads from two networks each add 100 coins, as in the play scene manager.
 */
using GoogleMobileAds.Api;
using Heyzap;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;


public class MenuManager : MonoBehaviour
{

    public GameObject mainMenuPanel;
    public GameObject garagePanel;
    public GameObject loadingPanel;
    public GameObject buyPanel;
    public Button selectbutton;
    public Text bestScoreText;
    public Text coinsText;
    public Text coinsText2;

    private RewardBasedVideoAd rewardBasedVideo;
    private bool AdhasShown = false;
    public GameObject ResultImage;
    public string rewardedAdID;

    public Text weaponNo;

    public Toggle toggle;

    public  GameObject[] guns; 

    void Start()
    {
        // Time.timeScale carries across scene loads, so the menu resets it to normal speed.
        Time.timeScale = 1;

        bestScoreText.text = PlayerPrefs.GetInt("HighScore", 0).ToString();
        coinsText.text =    PlayerPrefs.GetInt("Coins", 0).ToString();

        // A missing Music key counts as On.
        if (PlayerPrefs.GetString("Music", "On")=="On")
        {
            toggle.isOn = true;
        }

        else
        {
            toggle.isOn = false;
        }


        HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);
        GoogleMobileAdsScript.Instance.RequestInterstitial();
        rewardBasedVideo = RewardBasedVideoAd.Instance; 
        RequestRewardBasedVideo();
        // The rewarded ad instance is a shared singleton, so the handler is removed again in
        // OnDestroy.
        rewardBasedVideo.OnAdRewarded += this.HandleRewardBasedVideoRewarded; 
        ResultImage.SetActive(false);

    }

    void OnDestroy()
    {
        rewardBasedVideo.OnAdRewarded -= this.HandleRewardBasedVideoRewarded;
    }

    public void RequestRewardBasedVideo()
    {
        AdRequest request = new AdRequest.Builder().Build();
        rewardBasedVideo.LoadAd(request, rewardedAdID);
    }

    public void PlayAdd()
    {

        GoogleMobileAdsScript.Instance.ShowInterstitial();
        GoogleMobileAdsScript.Instance.RequestInterstitial();

    }

    public void SelectButton()
    {
        garagePanel.SetActive(false);
        loadingPanel.SetActive(true);
    }

    public void MoreGames()
    {
        Application.OpenURL("https://play.google.com/store/apps/dev?id=0000000000000000000");
    }
    public void RateUs()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.mellerel.gun.shooting.real.gun.shooter.game2d");
    }



    public void Quit()
    {
        Application.Quit();
    }


    public void QuitPanel()
    {
        HZInterstitialAd.Show();
    }




    public void ShowRewardedAdInGunSelection()
    {
        // Same order as in the play scene: the Unity Ads placement first, then the Google video,
        // then a red message that stays two seconds.
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
        else if (rewardBasedVideo.IsLoaded())
        {
            rewardBasedVideo.Show();
            RequestRewardBasedVideo();
        }
        else
        {
            ResultImage.SetActive(true);


            ResultImage.GetComponentInChildren<Text>().color = Color.red;
            ResultImage.GetComponentInChildren<Text>().text = "Sorry, the ad is not available";

            Invoke("Setoff", 2f);

        }
    }

    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            // Only a finished ad pays 100 coins; a skipped or failed one just logs.
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");


                ResultImage.SetActive(true);



                ResultImage.GetComponentInChildren<Text>().color = Color.green;
                ResultImage.GetComponentInChildren<Text>().text = "Great, you have been rewarded with 100 coins";



                Invoke("Setoff", 2f);


                PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + 100);


                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        ResultImage.SetActive(true);



        ResultImage.GetComponentInChildren<Text>().color = Color.green;
        ResultImage.GetComponentInChildren<Text>().text = "Great, you have been rewarded with 100 coins";



        Invoke("Setoff", 2f);
        PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + 100); 

    }

    void Setoff()
    {        
        ResultImage.SetActive(false);
        AdhasShown = false;
    }

    public void SelectWeapon(GameObject obj)
    {
        

        // While the lock overlay is active, a click offers the gun for sale; otherwise the gun
        // becomes the held one.
        if (obj.transform.childCount > 0 && obj.transform.GetChild(0).gameObject.activeSelf)
        {

                // Prices are fixed per button name: 2 costs 1000, 3 costs 2000 and 4 costs 3000. A
                // locked button with any other name does nothing.
                if (obj.name == "2")
                {


                    buyPanel.SetActive(true);

                    buyPanel.transform.GetChild(0).GetComponent<Text>().text = "1000";

                }


                if (obj.name == "3")
                {

                    buyPanel.SetActive(true);

                    buyPanel.transform.GetChild(0).GetComponent<Text>().text = "2000";
                }


                if (obj.name == "4")
                {

                    buyPanel.SetActive(true);

                    buyPanel.transform.GetChild(0).GetComponent<Text>().text = "3000";

                }

        }

        else {
            // The button name must be numeric, since Convert.ToInt32 throws on other text; it
            // becomes the 1-based WeaponHold that the play scene uses to pick its gun.
            PlayerPrefs.SetInt("WeaponHold", System.Convert.ToInt32(obj.name));
            }

    }

    public void BuyWeapon()
    {
        // The price is read back from the text SelectWeapon wrote, so this text is the only record
        // of which gun is being bought.
        int cost = System.Convert.ToInt32(buyPanel.transform.GetChild(0).GetComponentInChildren<Text>().text);


        // Example: with 1500 coins, a 2000 price fails, while a 1000 price succeeds and leaves
        // 500.
        if (PlayerPrefs.GetInt("Coins",0)< cost)
        {
            buyPanel.transform.GetChild(1).GetComponentInChildren<Text>().text = "Not Enough Coins";
            buyPanel.transform.GetChild(1).GetComponentInChildren<Text>().color = Color.red;


            Invoke("OffBuyPanel", 1f);

        }

        else
        {

            PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") - cost);

            buyPanel.transform.GetChild(1).GetComponentInChildren<Text>().text = "Unlocked Successfully";
            buyPanel.transform.GetChild(1).GetComponentInChildren<Text>().color = Color.green;
            Invoke("OffBuyPanel", 1f);

            // The price decides which flag is saved: 1000 unlocks Weapon2, 2000 Weapon3 and 3000
            // Weapon4.
            if (cost == 1000)
            {
                PlayerPrefs.SetString("Weapon2", "Unlocked");
            }

            else if (cost == 2000)
            {
                PlayerPrefs.SetString("Weapon3", "Unlocked");
            }

            else if (cost == 3000)
            {
                PlayerPrefs.SetString("Weapon4", "Unlocked");
            }
        }



    }

    /// <summary>
    /// Runs one second after a buy attempt: it clears the result text and hides the panel.
    /// </summary>
    void OffBuyPanel()
    {
        buyPanel.transform.GetChild(1).GetComponentInChildren<Text>().text = string.Empty;
        buyPanel.SetActive(false);
    }

    void Update()
    {
        
        coinsText.text = PlayerPrefs.GetInt("Coins", 0).ToString();
        coinsText2.text = PlayerPrefs.GetInt("Coins", 0).ToString();

        // Hiding a lock overlay here switches SelectWeapon to its select branch for that gun;
        // guns[0] has no flag and is left unchanged.
        if (PlayerPrefs.GetString("Weapon2", "locked")=="Unlocked")
        {
            guns[1].transform.GetChild(0).gameObject.SetActive(false);
        }

        if (PlayerPrefs.GetString("Weapon3", "locked") == "Unlocked")
        {
            guns[2].transform.GetChild(0).gameObject.SetActive(false);
        }

        if (PlayerPrefs.GetString("Weapon4", "locked") == "Unlocked")
        {
            guns[3].transform.GetChild(0).gameObject.SetActive(false);
        }

        weaponNo.text = PlayerPrefs.GetInt("WeaponHold", 1).ToString();


    }

    /// <summary>
    /// AudioListener.volume mutes or restores all sound, and the saved choice lets Start set the
    /// toggle on the next visit.
    /// </summary>
    public void Toggle()
    {
        if (toggle.isOn)
        {
            AudioListener.volume = 1f;
            PlayerPrefs.SetString("Music", "On"); 
        }

        else
        {
            AudioListener.volume = 0f;
            PlayerPrefs.SetString("Music", "Off");
        }

    }
}
