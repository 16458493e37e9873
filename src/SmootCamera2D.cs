/*
 * Pans the camera smoothly so the target reaches the viewport centre, using SmoothDamp with
 * dampTime.
 */
using UnityEngine;

public class SmootCamera2D : MonoBehaviour
{

    public Transform target;
    public float dampTime = 0.15f;
    private Vector3 velocity = Vector3.zero;

    void Update()
    {
        if (target)
        {
            Vector3 point = GetComponent<Camera>().WorldToViewportPoint(target.position);
            // Using point.z keeps the centre at the target's depth, so delta is the world offset
            // from the screen centre to the target.
            Vector3 delta = target.position - GetComponent<Camera>().ViewportToWorldPoint(new Vector3(0.5f, 0.5f, point.z)); 
            Vector3 destination = transform.position + delta;

            transform.position = Vector3.SmoothDamp(transform.position, destination, ref velocity, dampTime);

        }

    }


}
