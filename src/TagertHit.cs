/*
 * Scores a bullet hit on this target. At the first contact point it pushes the body and leaves a
 * mark parented to the target, so the mark moves with it. It adds one to the score and to
 * FireRate's shot count, removes the bullet, and snaps the target back to its start position 0.1
 * seconds later.
 */
using UnityEngine;

public class TagertHit : MonoBehaviour {

    Vector3 defaultPosition;
    public GameObject BulletKhola;

    // Use this for initialization
    void Start () {


       defaultPosition = transform.position;

    }

    void OnCollisionEnter2D(Collision2D col)
    {
      

        if(col.gameObject.tag == "Bullet")
        {

            ContactPoint2D contact = col.contacts[0];

            GetComponent<Rigidbody2D>().AddForceAtPosition(Vector3.up, contact.point);
            GameObject mark = Instantiate(BulletKhola, contact.point, Quaternion.identity);
            mark.transform.parent = gameObject.transform;


            GameManagerScript.instance.scoreCount = GameManagerScript.instance.scoreCount + 1;
            FireRate.fireCount++;


            Invoke("DefaultPosition", .1f);

            Destroy(col.gameObject);
        }

        
    }

    void DefaultPosition()
    {
        gameObject.transform.position = defaultPosition;
    }

}
