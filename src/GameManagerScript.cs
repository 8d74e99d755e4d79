/*
 * Runs the play scene. It shows score, coins and best score every frame and saves a new best at
 * once. It handles pause, restart and menu, and after a loss it opens the result panel with an ad.
 * Other scripts reach it through the static instance that Start sets. A paid replay spends 100
 * coins and rebuilds the exploded piece two seconds later, while rewarded ads from either network
 * add 100 coins and flash a message.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;


public class GameManagerScript : MonoBehaviour
{
    public GameObject[] Guns;
    public GameObject fireExplosion;
    public Text coinText;
    public Text ScoreText;
    public Text HighScore;
    public Text Result_ScoreText;
    public Text Result_CoinsText;
    public Text Result_BestText;
    public int scoreCount = 0;
    public int coinCount;
    public int highScoreCount;
    public float scoreMultiply;
    public GameObject pausePanel;
    public GameObject resultPanel;
    public GameObject hurdle;
    public AudioClip clip;
    private Vector3 pos;
    public static int counter;
    /// <summary>
    /// Assigned in Start; TagertHit adds score through it and BulletTukaHit opens the result panel
    /// through it.
    /// </summary>
    public static GameManagerScript instance;


    private RewardBasedVideoAd rewardBasedVideo;
    private bool AdhasShown = false;
    public GameObject ResultImage;
    public string rewardedAdID;

    public GameObject musicX;

	// Use this for initialization

	void Start () {
        instance = this;

        highScoreCount = PlayerPrefs.GetInt("HighScore", 0);
        counter = 0;


        rewardBasedVideo = RewardBasedVideoAd.Instance;
        RequestRewardBasedVideo();
        // Subscribed on every Start to the shared ad instance; OnDestroy removes it, so a destroyed
        // scene's manager never pays.
        rewardBasedVideo.OnAdRewarded += this.HandleRewardBasedVideoRewarded;
        ResultImage.SetActive(false);
        // WeaponHold is 1-based: the default 1 enables Guns[0], and a saved 3 enables Guns[2].
        Guns[PlayerPrefs.GetInt("WeaponHold", 1)-1].SetActive(true);

        AudioSource music = musicX.GetComponent<AudioSource>();

        music.Play();

        GoogleMobileAdsScript.Instance.RequestInterstitial();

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


    // Update is called once per frame
    void Update () {
        ScoreText.text =scoreCount.ToString();
        coinText.text =  PlayerPrefs.GetInt("Coins", 0).ToString();

        Result_ScoreText.text = Mathf.Round(scoreCount).ToString();
        HighScore.text = Mathf.Round(highScoreCount).ToString();
        Result_BestText.text = Mathf.Round(highScoreCount).ToString();
        Result_CoinsText.text = coinText.text;

          // The best score is written to PlayerPrefs in the frame the score passes it, so it is
          // kept even if the run never reaches the result panel.
          if (scoreCount > highScoreCount)
        {
           

            highScoreCount = scoreCount;
            PlayerPrefs.SetInt("HighScore", highScoreCount);

            Result_BestText.text = highScoreCount.ToString();

        }

      

  
	}

	public void MainMenu()
	{
		Time.timeScale = 1;
		SceneManager.LoadScene("MainMenu");

	}

	public void PausePanelFunc()
	{
		// Time scale 0 freezes physics and scaled time, while UI buttons on the pause panel still
		// respond.
		Time.timeScale = 0;

		pausePanel.SetActive(true);
        GoogleMobileAdsScript.Instance.ShowInterstitial();
        GoogleMobileAdsScript.Instance.RequestInterstitial();

    }

	public void ResumeFunc()
	{
		Time.timeScale = 1;
		pausePanel.SetActive(false);


	}

	public void Restart()
	{
		// Time.timeScale carries across scene loads, so it is set back to 1 before reloading after
		// a pause or a result screen.
		Time.timeScale = 1;
		SceneManager.LoadScene("PlayMode");
	}

	public void ResultPanelFunc()
	{
     

        // Invoke counts scaled time, so the panel appears one second of game time after the loss.
        Invoke("DelayedFunc",1);

	}

    void DelayedFunc()
    {
        // Adds this run's score to OverallScore.
        PlayerPrefs.SetInt("OverallScore", PlayerPrefs.GetInt("OverallScore") + scoreCount);

        resultPanel.SetActive(true);
         // Unity Ads is tried first; otherwise the Google interstitial is shown and the next one
         // requested straight away.
         if (Advertisement.IsReady())
        {
            Advertisement.Show();


        }
        else
        {
            GoogleMobileAdsScript.Instance.ShowInterstitial();
            GoogleMobileAdsScript.Instance.RequestInterstitial();
        }

        // Time stops only after the panel and ad are up; Replay, Restart and MainMenu set it back
        // to 1.
        Time.timeScale = 0;
    }

    public void RateUs()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.mellerel.gun.shooting.real.gun.shooter.game2d");
    }


    public void Replay()
    {
        // A replay costs 100 coins; with fewer, only a console message is printed.
        if (PlayerPrefs.GetInt("Coins", 0) >= 100)
        {
            PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") - 100);
            resultPanel.SetActive(false);
            // Time must run again before the Invoke below, because Invoke waits on scaled time and
            // would not fire at scale 0.
            Time.timeScale = 1;
            hurdle.GetComponent<BoxCollider2D>().isTrigger = true;
            FireRate.gameOver = false;
            // Takes one counted shot back, so shots left rises by one: with totalFires 5 and
            // fireCount 3, fireCount becomes 2 and FireRate shows 3.
            FireRate.fireCount--;

            Invoke("LateCall", 2);
        }
        else
        {
            print("No Enough Coins");
        }
    }

    private void LateCall()
    {
        // Rebuilds the piece exploded in BulletTukaHit. The first child of the first FireRate
        // found is re-enabled and re-fragmented, and the clip plays from a new AudioSource that is
        // added to its eleventh child on each call.
        FindObjectOfType<FireRate>().transform.GetChild(0).gameObject.SetActive(true);
        FindObjectOfType<FireRate>().transform.GetChild(0).GetComponent<Explodable>().fragmentInEditor();

        AudioSource audioSource = FindObjectOfType<FireRate>().transform.GetChild(0).GetChild(10).gameObject.AddComponent<AudioSource>();
        audioSource.clip = clip;

        audioSource.Play();
    }

    public void ShowRewardedAdInGunSelection()
    {
        // The Unity Ads rewarded placement comes first and the Google rewarded video second; only
        // the first reports through HandleShowResult, while the second pays through the
        // OnAdRewarded handler.
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
        else if (rewardBasedVideo.IsLoaded())
        {
            rewardBasedVideo.Show();
            // A new video is requested right after Show, so a later press can find one loaded.
            RequestRewardBasedVideo();
        }
        else
        {
            ResultImage.SetActive(true);


            ResultImage.GetComponentInChildren<Text>().color = Color.red;
            ResultImage.GetComponentInChildren<Text>().text = "Sorry, the ad is not available";

            Invoke("Setoff", 1f);

        }
    }

    private void HandleShowResult(ShowResult result)
    {
        // Only a finished ad pays 100 coins; a skipped or failed one just logs.
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");

                                       
           ResultImage.SetActive(true);


               
               ResultImage.GetComponentInChildren<Text>().color = Color.green;
                ResultImage.GetComponentInChildren<Text>().text = "Great, you have been rewarded with 100 coins";

                Invoke("Setoff", 1f);
               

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



        Invoke("Setoff", 1f);
        // Also a fixed 100 coins; args.Amount is not used.
        PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + 100);

    }

    void Setoff()
    {
        // The text is cleared before hiding, so the next message starts empty.
        ResultImage.GetComponentInChildren<Text>().text = string.Empty;

        ResultImage.SetActive(false);
        AdhasShown = false;
    }


}
