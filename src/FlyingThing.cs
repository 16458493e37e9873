/*
 * Places a trigger at a random spot and eases its height toward a random target each physics step,
 * wrapping it back to x -10 past x 1000. A Player contact close enough to the torso picks a new
 * height. On a layer other than 13 it runs GameManager's bomb, sound and force calls and blocks
 * boosts for one second. On layer 13 it pushes only that body. Colliders are on only while
 * visible.
 */
using UnityEngine;

public class FlyingThing : MonoBehaviour {
    public Vector2 Boost;
    public GameObject bIRD;
    float y;
    BoxCollider2D[] boxCollider;
    bool giveBoost = true;

	// Use this for initialization
	void Start () {

        boxCollider = GetComponents<BoxCollider2D>();
        Vector3 pos = transform.position;
        // The int overload gives x from 47 to 299, while y is a float from -8 to -0.5.
        pos.x = Random.Range(47, 300);
        pos.y = Random.Range(-8.0f, -.5f);
        // The target height is a whole number from -8 to 0.
        y = Random.Range(-8, 1);
        transform.position = pos;

        // A 1 in 1323 chance.
        if (Random.Range(1, 1324) == 444)
        {
            transform.localScale = transform.localScale * 10;
            GameManager.Instance.audioRandomEffect();
        }
        // A 1 in 978 chance of spawning 13 copies of bIRD here.
        if (Random.Range(22, 1000) == 423)
        {
            GameManager.Instance.audioRandomEffect();
			for (int i = 0; i < 13; i++) {
				Instantiate(bIRD, transform.position, Quaternion.identity);
			}
        }
	}

    void FixedUpdate()
    {
        if (transform.position.x > 1000.0f)
        {
            // Wrapping also resets y and z to 0.
            transform.position = new Vector3(-10, 0, 0);
        }

        if(transform.position.y != y)
        {
            Vector3 newPos = transform.position;
            newPos.y = y;
            transform.position = Vector3.Lerp(transform.position, newPos, Time.deltaTime * 5);
        }
    }

    void OnBecameInvisible()
    {
        foreach (BoxCollider2D col in boxCollider)
        {
            col.enabled = false;
        }
    }

    void OnBecameVisible()
    {
        foreach (BoxCollider2D col in boxCollider)
        {
            col.enabled = true;
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {

        // Distant contacts return before the boost check, so they pick no new height either.
        if (Vector3.Distance(transform.position, GameManager.Instance.GetTorso().transform.position) > GameManager.Instance.distanceOutOFscreen) 
            return;

        if(giveBoost == true)
        {
            moveToNewY();

            if (col.tag == "Player")
            {
                if (col.gameObject.layer != 13)
                {
                    GameManager.Instance.useBomb(transform.position);
                    GameManager.Instance.audioBirdBounce();
                    GameManager.Instance.addForceToAllBodyParts(GameManager.Instance.lintuBonus);
                    GameManager.Instance.setPartsVelocity(Boost);

                    Invoke("resetGiveBoost", 1.0f);
                    // The layer-13 branch never clears this flag, so it can push every time.
                    giveBoost = false;
                }
                else
                {
                    col.attachedRigidbody.AddForce(Boost, ForceMode2D.Impulse);
                }

            }
        }
    }

    void resetGiveBoost()
    {
        giveBoost = true;
    }

    void moveToNewY()
    {
        y = Random.Range(-9, 1);
    }

}
