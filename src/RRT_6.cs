/*
 * Spins about z with RRT_4's bands swapped: speedRotate only while quaternion z is between 0.2 and
 * 0.8 (about 23 to 106 degrees), 10 below -0.99, and 280 elsewhere.
 */
using UnityEngine;

public class RRT_6 : MonoBehaviour {
    public int speedRotate;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

        if (transform.rotation.z < -0.99f)
        {

            transform.Rotate(Vector3.forward * 10 * Time.deltaTime);

        }
        else if (transform.rotation.z > 0.2f && transform.rotation.z< 0.8f)
        {
            transform.Rotate(Vector3.forward * speedRotate * Time.deltaTime);
        }
        else
        {
            transform.Rotate(Vector3.forward * 280 * Time.deltaTime);

        }

    }
}
