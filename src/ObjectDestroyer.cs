/*
 * Removes its GameObject two seconds of game time after it starts.
 */
using UnityEngine;

public class ObjectDestroyer : MonoBehaviour {
    // Use this for initialization
    void Start () {

        Invoke("GetItOff", 2);
    }
    void Update () {
		
	}
    void GetItOff()
    {
        Destroy(gameObject);
    }
}
