/*
 * Each physics step widens a box collider to follow GenerateBG's bgPos and shifts its offset by
 * the box's half-width.
 */
using UnityEngine;

public class InfinityBoxCollider : MonoBehaviour {

    public BoxCollider2D boxCol, boxcol2;
    Vector2 startPosition;
    public GenerateBG gbg;
    public float y2;
	// Use this for initialization
	void Start () {
        startPosition = boxCol.offset;
	}
	
	void FixedUpdate () {

        if (boxCol.bounds.max.x < gbg.bgPos.x)
        {
            Vector2 size = boxCol.size;
            // size.x takes bgPos.x as its value; for example, bgPos.x 20.8 makes the box 20.8
            // wide.
            size.x = gbg.bgPos.x;

            boxCol.size = size;
        }

        if (boxCol.bounds.min.x != startPosition.x)
        {
            
            Vector2 offset = boxCol.offset;
            // With a start offset of 0 and a width of 100, the extents are 50, so the offset
            // becomes 50.
            offset.x = startPosition.x + boxCol.bounds.extents.x;
            boxCol.offset = offset;
        }
      

	}
}
