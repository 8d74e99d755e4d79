/*
 * At start, removes this lock overlay and hides the level-requirement object when the preference
 * named after the parent object is Unlocked.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnlockWeapons : MonoBehaviour {

    public GameObject select;
    public GameObject levelRequire;
	
	void Start () {

        if (PlayerPrefs.GetString(transform.parent.gameObject.name, "locked") == "Unlocked")
        {
            GetComponent<Image>().enabled = false;
            levelRequire.SetActive(false);
            Destroy(gameObject);
            
        }
		
	}
}
