using UnityEngine;

/// <summary>
/// Spins at speedRotate until the quaternion z goes below -0.99, then slows to 10 degrees a second.
/// </summary>
public class RRT_3 : MonoBehaviour {
    public int speedRotate;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // Logs the quaternion z every frame.
        print(transform.rotation.z);
        if (transform.rotation.z >= -0.99f)
        {

            transform.Rotate(Vector3.forward * speedRotate * Time.deltaTime);

        }
        else
        {
            transform.Rotate(Vector3.forward * 10 * Time.deltaTime);
          
        }
    }
}
