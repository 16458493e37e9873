using UnityEngine;

/// <summary>
/// Sits on each runner's Torso and holds its ragdoll: the torso, the head and the other parts.
/// </summary>
public class TorsoManager : MonoBehaviour {

    public bool ginger;
    // Seconds a boost spin lasts, and its turn speed in degrees per second.
    public float spinTime = 1f;
    public float spinSpeed = 720f;

    public Rigidbody2D Torso;
    public Rigidbody2D Head;
    public Rigidbody2D[] BodyParts;

    void Awake()
    {
        Torso = GetComponent<Rigidbody2D>();
        Head = transform.FindChild("Head").GetComponent<Rigidbody2D>();
        // Every part below the torso but the head.
        BodyParts = System.Array.FindAll(GetComponentsInChildren<Rigidbody2D>(), rb => rb != Torso && rb != Head);
    }

    public void setRun()
    {
        GetComponent<Animator>().SetTrigger("Run");
    }

    /// <summary>
    /// On each boost the face changes at random.
    /// </summary>
    public void randomEffects()
    {
        GameManager.Instance.changeFace(Random.Range(0, 3));
    }

    /// <summary>
    /// On a dead bounce the body also tumbles at a random turn speed.
    /// </summary>
    public void trueRandomEffects()
    {
        Torso.angularVelocity = Random.Range(-spinSpeed, spinSpeed);
        randomEffects();
    }

    /// <summary>
    /// The boost spin: the spotlight takes over while it lasts, and when it ends GameManager allows
    /// boosting again.
    /// </summary>
    public void spin()
    {
        Torso.angularVelocity = spinSpeed;
        LightMaster lightMaster = FindObjectOfType<LightMaster>();
        lightMaster.spinStart();
        lightMaster.Invoke("spinEnd", spinTime);
        GameManager.Instance.Invoke("LupaBoostata", spinTime);
    }

    /// <summary>
    /// The parts' colliders are off while the runner carries them; after take-off or a foul they
    /// collide with each other and the world.
    /// </summary>
    public void _enableCollideWhitBodyParts()
    {
        foreach (Rigidbody2D part in BodyParts)
        {
            foreach (Collider2D col in part.GetComponents<Collider2D>())
            {
                col.enabled = true;
            }
        }
    }
}
