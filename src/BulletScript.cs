using UnityEngine;

public class BulletScript : MonoBehaviour
{
    public float speed = 5f;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Moves along the bullet's local up axis at speed units per second.
        this.transform.Translate(Vector3.up * speed * Time.deltaTime);
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        // Bullets live until they reach a trigger tagged "Ending Boundary".
        if (col.gameObject.tag == "Ending Boundary")
        {
            Destroy(this.gameObject);
        }
    }
}
