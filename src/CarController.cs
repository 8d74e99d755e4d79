/*
 * Handles the player car's contacts. Traffic hits drain a UI health bar and blow up the traffic
 * car. A fatal traffic hit or any hurdle spawns an explosion, destroys the car and opens the
 * result panel. A double-fire pickup swaps the centre nozzle for the side ones on a timer, and
 * pickup sounds play by briefly enabling the AudioSource.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarController : MonoBehaviour {

	public float carSpeed;
    public float maxPos;
    public Image playerHealthBar;
    public GameObject centerNoozle;
    public GameObject leftNoozle;
    public GameObject rightNoozle;
    /// <summary>
    /// Static, so it is shared across instances and outlives the car; it is cleared in Start and
    /// when double fire expires.
    /// </summary>
    public static bool doubleFireCheck;

    public GameObject fireExplosion;

    Vector3 position;
	// Use this for initialization
	void Start () {
        position = this.transform.position;
        doubleFireCheck = false;
	}
	
	// Update is called once per frame
	void Update () {
	}

    void OnCollisionStay2D(Collision2D col)
    {
        if (col.gameObject.tag == "Traffic")
        {
            // Above 0.05 a traffic hit only costs health; at or below it the same hit ends the
            // run.
            if (playerHealthBar.fillAmount > 0.05)
            {
                // Lerp from 0 to 1 clamps its factor, so this subtracts deltaTime*9 capped at 1;
                // with a delta of 0.02 the bar drops by 0.18.
                playerHealthBar.fillAmount -= Mathf.Lerp(0, 1, Time.deltaTime * 9);
                Destroy(col.gameObject);
                Instantiate(fireExplosion, this.transform.position, Quaternion.identity);
            }
            else
            {   
                ExplosionActiveFunc();
                ResultFunc();
            }
        }
        if (col.gameObject.tag == "Hurdel")
        {
            ExplosionActiveFunc();
            ResultFunc();
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if(col.gameObject.tag == "Double Fire")
        {
            GetComponent<AudioSource>().enabled = true;
            // Invoke finds the method by its name string, so renaming AudioSourceDeActiveFunc
            // breaks this without a compile error.
            Invoke("AudioSourceDeActiveFunc", 0.3f);
            // Unlike a coin, the Double Fire object is not destroyed here.
            doubleFirePickFunc();
           
        }

        if (col.gameObject.tag == "Coin")
        {
            GetComponent<AudioSource>().enabled = true;
            Destroy(col.gameObject);
            Invoke("AudioSourceDeActiveFunc", 0.3f);

        }
        if (col.gameObject.tag == "Missile")
        {
            // A missile destroys the car but does not call ResultFunc.
            ExplosionActiveFunc();
        }

    }

    void doubleFirePickFunc()
    {
        centerNoozle.SetActive(false);
        leftNoozle.SetActive(true);
        rightNoozle.SetActive(true);
        // Double fire lasts 10 seconds from the latest pickup, then the centre nozzle comes back.
        CancelInvoke("doubleFireDeActiveFunc");
        Invoke("doubleFireDeActiveFunc", 10f);

    }

    void doubleFireDeActiveFunc()
    {
        centerNoozle.SetActive(true);
        leftNoozle.SetActive(false);
        rightNoozle.SetActive(false);
        doubleFireCheck = false;
    }

    void AudioSourceDeActiveFunc()
    {
        GetComponent<AudioSource>().enabled = false;
    }

    void ExplosionActiveFunc()
    {
        Instantiate(fireExplosion, this.transform.position, Quaternion.identity);
        Destroy(this.gameObject);

    }

    void ResultFunc()
    {
        // GameManagerScript.instance must already be set when the car dies.
        GameManagerScript.instance.ResultPanelFunc();
    }
}
