/*
 * Spins about z at a speed chosen each frame from quaternion z, which for a pure z turn is
 * sin(angle/2). Below -0.99 it turns at 10, between 0.2 and 0.8 at 280 (60 degrees gives z 0.5),
 * and at speedRotate otherwise.
 */
using UnityEngine;

public class RRT_4 : MonoBehaviour {
    public int speedRotate;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        print(transform.rotation.z);
        if (transform.rotation.z < -0.99f)
        {

            transform.Rotate(Vector3.forward * 10 * Time.deltaTime);

        }
        else if (transform.rotation.z < 0.8f && transform.rotation.z > 0.2f)
        {
            transform.Rotate(Vector3.forward * 280 * Time.deltaTime);
        }
        else
        {
            transform.Rotate(Vector3.forward * speedRotate * Time.deltaTime);

        }
    }
}
