using UnityEngine;

/// <summary>
/// Swings the angle up to 200, then jumps to its negative and keeps going until x passes 450, then
/// starts again.
/// </summary>
public class RRT_2 : MonoBehaviour {
    float x;
    public int speedRotate;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        x = x+Time.deltaTime * speedRotate;
        if (x >= 200)
        {
            // At x = 200 the angle jumps from +200 to -200 degrees.
            transform.rotation = Quaternion.Euler(0, 0, -x);
            if (x > 450)
            {
                x = 0;
            }
        }
        else {
            transform.rotation = Quaternion.Euler(0, 0, x);
        }

  
	}
}
