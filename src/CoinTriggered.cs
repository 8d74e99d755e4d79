/*
 * When a Bullet-tagged object enters this trigger, it adds 20 to the saved Coins total, plays a
 * sound and removes the coin.
 */
using UnityEngine;

public class CoinTriggered : MonoBehaviour {
    public AudioSource audioSource;

	// Use this for initialization
	void Start () {
		
	}
	
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Bullet")
        {
            PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins")+20);
            audioSource.Play();
            Destroy(gameObject);
        }
    }
}
