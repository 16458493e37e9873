/*
 * Acts as a blast area. On every enable after the first, it sets the collider to its radius, plays
 * Bomb if isAnim is set, and after blastSpeed seconds shrinks the radius to zero.
 */
using UnityEngine;

public class BombCollider : MonoBehaviour {

    public float blastSpeed;
    public float radius;
    private CircleCollider2D cc;
    private Animator anim;
    private bool _enabled;
    public bool isAnim;
   

    void Awake()
    { 
            cc = GetComponent<CircleCollider2D>();
        if (isAnim)
        {
            anim = GetComponent<Animator>();
        }
    }

    void OnEnable()
    {
        if (!_enabled)
        {
            _enabled = true;
            return;
        }
        if (isAnim)
        {
            anim.Play("Bomb");
        }
        cc.radius = radius;
        Invoke("Blast", blastSpeed);
    }

    void Blast()
    {
        cc.radius = 0;
    }
}
