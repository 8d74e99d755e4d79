/*
 * Fills a loading bar by loadTime per second, shows an interstitial once the bar passes 0.6 and
 * loads the play scene at 0.95. With loadTime 0.5, the ad comes at 1.2 seconds and the load at
 * 1.9.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class loadingGamePlay : MonoBehaviour {

    public Slider loadSlider;
    public float loadTime;
    int level;
    bool once;

	// Use this for initialization
	void Start () {

        loadSlider.value = 0;
        level = PlayerPrefs.GetInt("Level", 1);
        once = false;

        // Requested early, so that one may be ready by the 0.6 mark.
        GoogleMobileAdsScript.Instance.RequestInterstitial();
    }
	
	// Update is called once per frame
	void Update () {

        loadSlider.value = loadSlider.value + Time.deltaTime * loadTime;
        if (loadSlider.value >= .95f)
        {
            
           
                SceneManager.LoadScene("PlayMode");

        }

        else if (loadSlider.value >= .6f && once == false)
        {
            GoogleMobileAdsScript.Instance.ShowInterstitial();
            GoogleMobileAdsScript.Instance.RequestInterstitial();
            // Keeps the ad to one showing while the bar climbs from 0.6 to 0.95.
            once = true;
        }
	}
}
