using UnityEngine;

/// <summary>
/// Spins steadily at speedRotate degrees a second; a negative value turns clockwise.
/// </summary>
public class RotateTarget : MonoBehaviour {
    public int  speedRotate;
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

        transform.Rotate(Vector3.forward * speedRotate * Time.deltaTime);

    }
}
