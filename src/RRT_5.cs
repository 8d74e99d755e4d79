using UnityEngine;

/// <summary>
/// Turns slowly up to 200, then uses ten times the angle (2000 to 2200 degrees) for a fast blur
/// until the angle passes 220.
/// </summary>
public class RRT_5 : MonoBehaviour {
    float angle;
    public int speedRotate;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        angle = angle + Time.deltaTime * speedRotate;
        if (angle >= 200)
        {
            transform.rotation = Quaternion.Euler(0, 0, angle*10);
            if (angle > 220)
            {
                angle = 0;
            }
        }
        else
        {
            transform.rotation = Quaternion.Euler(0, 0, angle);
        }


    }
}
