/*
 * Tracks one stage's shot budget. The static fireCount, raised by target hits, is shown as shots
 * left. Once it reaches totalFires with no game over, the next stage object is switched on and
 * this one off. Because fireCount and gameOver are static, every instance shares them, and each
 * Start resets them.
 */
using UnityEngine;
using UnityEngine.UI;

public class FireRate : MonoBehaviour {

    public static int fireCount;
    public int totalFires;

    bool once = false;

    public GameObject nextLevel;

    public Text stage;
    public Text fireLeft;
    public static bool gameOver;

    public Sprite bg_sprite;
    public Image imageObj;

	// Use this for initialization
	void Start () {
        
        once = false;
        gameOver = false;
        imageObj.sprite = bg_sprite;
        fireCount = 0;
        fireLeft.text = totalFires.ToString();
        // The stage number is the 1-based sibling position, so the third child shows 3.
        stage.text = (1 + this.transform.GetSiblingIndex()).ToString();
	}
	
	// Update is called once per frame
	void Update () {
     
	    // Example: with totalFires 5 and fireCount 2, the display shows 3.
	    fireLeft.text = (totalFires - fireCount).ToString();
        if (fireCount >= totalFires && once==false && gameOver==false)
        {
          
            nextLevel.SetActive(true);
            fireCount = 0;

     
            gameObject.SetActive(false);
            once = true;
           
        }
	}
}
