using UnityEngine;

/// <summary>
/// Sends the boost soul from a dead bounce to the boost icon it frees.
/// </summary>
public class BoostSoulManager : MonoBehaviour
{
    // Seconds the soul takes to reach its icon.
    public float speed = 1f;
    public BoostSoul soul;

    /// <summary>
    /// from is a world point, to the icon's screen position in pixels.
    /// </summary>
    public void useBoost(Vector3 from, Vector3 to)
    {
        soul.transform.position = from;
        soul.widht = to.x / Screen.width;
        soul.Height = to.y / Screen.height;
        soul.gameObject.SetActive(true);
        CancelInvoke("putAway");
        Invoke("putAway", speed);
    }

    /// <summary>
    /// The soul has reached its icon: the boost it brought back can be used.
    /// </summary>
    void putAway()
    {
        soul.gameObject.SetActive(false);
        GameManager.Instance.resetCanGetBoost();
    }
}
