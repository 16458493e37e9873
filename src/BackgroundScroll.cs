/*
 * Moves the background with the player. While the runner state is below 2, it slides a parent
 * object left by the velocity of the torso's parent body until it reaches boundaryX. From state 2
 * on, it scrolls a child renderer's texture by the torso's horizontal velocity. Start saves the
 * parent's starting position so that reset can restore it and attach to a new player body.
 */
using UnityEngine;
using System.Collections.Generic;

public class BackgroundScroll : MonoBehaviour
{

    public float scrollspeed = 0.4f;
    private Vector2 velocity;
    public float speed;
    private Rigidbody2D player;
    private Rigidbody2D moveParts;
    private Renderer _renderer;
    private bool UpdateMovement = true;
    public float moveSpeed;
    public float boundaryX;
    public Transform[] bgs;

    private Dictionary<string, Vector3> startPositions = new Dictionary<string, Vector3>();

    private Transform bgParent;
    private Vector3 bgParentStartPos;

    private void Start()
    {
        player = GameObject.Find("Torso").GetComponent<Rigidbody2D>();
        moveParts = player.transform.parent.GetComponent<Rigidbody2D>();
        _renderer = transform.FindChild("bgparent/bgScroll").GetComponent<Renderer>();
        bgParent = transform.FindChild("bgparent");

        bgParentStartPos = bgParent.position;

        foreach (Transform t in bgs)
        {
            // Dictionary.Add throws if a key repeats, so each object in bgs needs its own name.
            startPositions.Add(t.name, t.position);
        }
    }



    void Update()
    {
        if (GameManager.Instance.getRunnerState() >= 2)
        {
            velocity = player.velocity;
            Vector2 offset = _renderer.material.mainTextureOffset;
            // For example, with scrollspeed 0.4, a velocity.x of 10 and a frame of 0.02 s, the x
            // offset grows by 0.08.
            offset += new Vector2(scrollspeed * velocity.x * Time.deltaTime, 0);
            _renderer.material.mainTextureOffset = offset;
        }

        if (UpdateMovement && GameManager.Instance.getRunnerState() < 2)
        {
            Vector3 _pos = bgParent.position;
            _pos.x = bgParent.position.x - moveParts.velocity.x * moveSpeed * Time.deltaTime;

            // Once the next position would be at or below boundaryX, the parent stops moving until
            // reset turns movement back on.
            if (_pos.x > boundaryX)
            {
                bgParent.position = _pos;
            }
            else
            {
                UpdateMovement = false;
                print("raha");
            }
        }

    }

    public void reset(Rigidbody2D _player)
    {
        bgParent.position = bgParentStartPos;
        player = _player;
        moveParts = player.transform.parent.GetComponent<Rigidbody2D>();
        UpdateMovement = true;
    }


}
