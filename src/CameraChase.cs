/*
 * Moves the camera after objects have moved each frame, easing it toward the "Torso" object found
 * at start plus the cameraValues offset on x and z while holding its starting height. setNewTarget
 * swaps the target, stops the chase and glides back to the start position. The chase resumes once
 * GameManager reports a runner state above zero or the glide's x matches exactly.
 * moveCameraToTheOtherSide jumps to the start position or to the same spot moved to x 160.
 */
using UnityEngine;

public class CameraChase : MonoBehaviour {

    public Vector3 cameraValues; // Values how far were camera followsS
    private float speed; // Move Speed

    private Transform target;
    public Transform state0Rotation;
    public Transform state1Rotation;
    public Transform state2Rotation;
    public Transform state3Rotation;

    public bool fancyCamera;
    /// <summary>
    /// SmoothDamp keeps its running velocity here, so it must persist between frames for the easing
    /// to stay smooth.
    /// </summary>
    private Vector3 velocity = Vector3.zero;
    private bool update = true;

    private Vector3 state0;
    private Vector3 state1;
    private Vector3 state2;
    private Vector3 state3;
    /// <summary>
    /// Only x and z follow the target, so the camera keeps this height throughout the chase.
    /// </summary>
    float startY;

    bool lerpToStart = false;
    Vector3 startPosition;

    public float cameraMaxX;
    public float cameraMinX;

	// Use this for initialization
	void Start () {
        // Used as SmoothDamp's smooth time, so a larger value makes the camera trail further
        // behind.
        this.speed = GameManager.Instance.cameraSpeed;
        target = GameObject.Find("Torso").transform;
        this.startPosition = transform.position;
        startY = transform.position.y;
    }

    // Update is called once per frame
    void LateUpdate() {

        // A runner state above zero cancels a glide in progress and turns the chase back on in the
        // same frame.
        if (GameManager.Instance.getRunnerState() > 0)
        {
            lerpToStart = false;
            update = true;
        }

        if(lerpToStart == true)
        {
            // The factor is Time.deltaTime * 5, about 0.083 at 60 fps, so each frame closes
            // roughly 8% of the remaining gap and never quite reaches it.
            transform.position = Vector3.Lerp(transform.position, startPosition, Time.deltaTime * 5);

            // Exact float equality, so the runner state check above may be what ends the glide.
            if(transform.position.x == startPosition.x)
            {
                lerpToStart = false;
                update = true;
            }

        }

  #region old
        if (update == true)
        {
            if (target)
            {
              
               
                Vector3 target_ = transform.position;

                target_.x = target.position.x + cameraValues.x;
                target_.y = startY;
                target_.z = target.position.z + cameraValues.z;
                transform.position = Vector3.SmoothDamp(transform.position, target_, ref velocity, this.speed);
            }
        }
        #endregion

    }

    public void setNewTarget(Transform _newTarget)
    {
        // Starts a glide back to startPosition and holds the chase; the chase resumes when a
        // runner state above zero is seen or the x position matches.
        this.lerpToStart = true;
        this.update = false;
        target = _newTarget;


    }

    public void moveCameraToTheOtherSide(int side)
    {
        if (side == 0)
        {
            transform.position = startPosition;
        }
        if (side == 1)
        {
            // Keeps the start y and z and replaces only x.
            Vector3 newPo = startPosition;
            newPo.x = 160;
            transform.position = newPo;
        }
    }
}
