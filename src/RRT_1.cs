using UnityEngine;

/// <summary>
/// Spins at speedRotate, then at 150 once the quaternion z falls under -0.6.
/// </summary>
public class RRT_1 : MonoBehaviour {
    public int speedRotate;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

        // rotation.z is the quaternion component in -1 to 1, not an angle in degrees.
        if (transform.rotation.z <  -0.6f)
        {
            transform.Rotate(Vector3.forward * 150 * Time.deltaTime);

        }
        else
        {
            transform.Rotate(Vector3.forward * speedRotate * Time.deltaTime);
        }
    }
}
