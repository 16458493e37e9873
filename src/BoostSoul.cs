/*
 * While enabled, eases the object toward the world point under a screen position, given as
 * fractions of the screen width and height.
 */
using UnityEngine;

public class BoostSoul : MonoBehaviour
{
    private bool lerp = false;
    public float widht;
    public float Height;
    public float speed;
    private Transform position;
    private Vector3 targetPosition;

    void Start()
    {
        gameObject.AddComponent<RectTransform>();
    }

    void OnEnable()
    {
        lerp = true;
    }

    void OnDisable()
    {
        lerp = false;
    }

    void Update()
    {
        if (lerp)
        {
            float distance = Vector3.Distance(targetPosition, transform.position);
            Vector2 pos = new Vector2(Screen.width * widht, Screen.height * Height);
            targetPosition = Camera.main.ScreenToWorldPoint(pos);
            // The step grows with the distance to the previous frame's target, so the object slows
            // as it gets closer. On the first frame that target is the zero vector.
            transform.position = Vector3.Lerp(transform.position, targetPosition, Time.deltaTime * speed * distance);
        }
    }
}
