using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the longest jump of this game; unlike AllTimeBest it is not saved.
/// </summary>
public class todaysBest : MonoBehaviour
{
    private Text t;
    private float best;

    void Start()
    {
        t = GetComponent<Text>();
        t.text = best.ToString();
    }

    public void setCurrentBest(float distance)
    {
        // Foul jumps never update the record.
        if (GameManager.Instance._foul)
            return;

        if (distance > best)
        {
            best = distance;
            t.text = best.ToString();
        }
    }
}
