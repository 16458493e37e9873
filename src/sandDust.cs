/*
 * Positions a dust particle system under the runner. Outside runner state 3 it follows the torso's
 * x. In state 3 it slides toward the x of the object this collider touches.
 */
using UnityEngine;

public class sandDust : MonoBehaviour {

    public GameObject _particleSystem;
    private ParticleSystem ps;
    private Vector3 newPosition;
    private bool isEmitting;
    /// <summary>
    /// Starts at -10, so the first state-3 frame moves the system whenever its x is above -10.
    /// </summary>
    private float preX;
    
    public float speed;

    // Use this for initialization
    void Start () 
    {
        Vector3 testpos = new Vector3 (0f, transform.position.y, 0f);
        print (testpos);
        ps = _particleSystem.GetComponent<ParticleSystem>();
        preX = -10f;
	}

    public bool getIsEmitting()
    {
        return isEmitting;
    }
    public void enableSandDust()
    {
        ps.enableEmission = false;
        this.isEmitting = false;
    }
    // Update is called once per frame
    void Update () 
    {
        // Only x is copied; the particle system keeps its own y and z.
        if (GameManager.Instance.getRunnerState() != 3)
        {
            Vector3 pos = _particleSystem.transform.position;
            pos.x = GameManager.Instance.GetTorso().transform.position.x;
            _particleSystem.transform.position = pos;
        }
        
        if (GameManager.Instance.getRunnerState() == 3)
        {
            // Steps only when x is above the last recorded x. After a step preX equals x, so
            // another step needs x to have risen some other way.
            if (preX < _particleSystem.transform.position.x)
            {
                _particleSystem.transform.position = Vector3.MoveTowards(_particleSystem.transform.position, newPosition, Time.deltaTime * speed);
                preX = _particleSystem.transform.position.x;
            }
        }
    }

    void OnCollisionEnter2D(Collision2D col)
    {
       // Starting contact turns emission off and clears isEmitting.
       enableSandDust();
    }

    void OnCollisionStay2D(Collision2D col)
    {
        // Keeps the system's y and z but takes the touched object's x, refreshed every frame
        // contact lasts.
        Vector3 pos = _particleSystem.transform.position;
        pos.x = col.transform.position.x;
        newPosition = pos;
    }

    void OnCollisionExit2D(Collision2D col)
    {
    }


}
