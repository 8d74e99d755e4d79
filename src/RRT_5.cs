using UnityEngine;

/// <summary>
/// Turns slowly up to 200, then uses ten times x (2000 to 2200 degrees) for a fast blur until x
/// passes 220.
/// </summary>
public class RRT_5 : MonoBehaviour {
    float x;
    public int speedRotate;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        x = x + Time.deltaTime * speedRotate;
        if (x >= 200)
        {
            transform.rotation = Quaternion.Euler(0, 0, x*10);
            if (x > 220)
            {
                x = 0;
            }
        }
        else
        {
            transform.rotation = Quaternion.Euler(0, 0, x);
        }


    }
}
