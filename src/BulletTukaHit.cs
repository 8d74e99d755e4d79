/*
 * Ends the round when a Bullet-tagged object hits this object: it sets the shared game-over flag,
 * makes the Hurdel-tagged collider solid, explodes the parent and asks the manager for the result
 * panel.
 */
using UnityEngine;

public class BulletTukaHit : MonoBehaviour {

    Explodable explodable;
    GameObject hurdle;
	// Use this for initialization
	void Start () {

        explodable = GetComponentInParent<Explodable>();
        hurdle = GameObject.FindGameObjectWithTag("Hurdel");
	}

    private void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "Bullet")
        {
            FireRate.gameOver = true;
            // Replay in GameManagerScript sets this back to a trigger.
            hurdle.GetComponent<BoxCollider2D>().isTrigger = false;
            explodable.explode();

            GameManagerScript.instance.ResultPanelFunc();
        }
    }


}
