using UnityEngine;

/// <summary>
/// Swings the angle up to 200, then jumps to its negative and keeps going until it passes 450,
/// then starts again.
/// </summary>
public class RRT_2 : MonoBehaviour {
    float angle;
    public int speedRotate;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        angle = angle+Time.deltaTime * speedRotate;
        if (angle >= 200)
        {
            // At 200 the rotation jumps from +200 to -200 degrees.
            transform.rotation = Quaternion.Euler(0, 0, -angle);
            if (angle > 450)
            {
                angle = 0;
            }
        }
        else {
            transform.rotation = Quaternion.Euler(0, 0, angle);
        }

  
	}
}
