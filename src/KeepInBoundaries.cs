/*
 * Each physics step moves the object back to bleed units above downBoundary or right of
 * leftBoundary once it passes either limit.
 */
using UnityEngine;

public class KeepInBoundaries : MonoBehaviour {

    [SerializeField]
    private float upBoundary, downBoundary, leftBoundary, rightBoundary;
    private Vector3 position;

    [SerializeField]
    private float bleed;
	void FixedUpdate () {

        position = transform.position;

        if(transform.position.y < downBoundary)
            position.y = downBoundary + bleed;

        if (transform.position.x < leftBoundary)
            position.x = leftBoundary + bleed;


        transform.position = position;
	}
}
