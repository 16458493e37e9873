/*
 * Every fireRate seconds, pushes this body toward target with an impulse along the offset between
 * them.
 */
using UnityEngine;

public class missile : MonoBehaviour {

    public Transform target;
    private Rigidbody2D rb;
    public float speed;
    public float fireRate;
    private float nextFire;

    // Use this for initialization
    void Start () {
        rb = GetComponent<Rigidbody2D>();
	}

    void FixedUpdate()
    {

        if (Time.time > nextFire)
        {

            nextFire = fireRate + Time.time;
            Vector2 force = target.position - transform.position;
            // A larger speed gives a weaker push: with target 10 units away and speed 5, the
            // impulse is 2.
            rb.AddForce(force/speed, ForceMode2D.Impulse);

        }
    }
}
