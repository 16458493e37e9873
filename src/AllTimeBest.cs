/*
 * Shows the saved longest jump and, after a jump without a foul, passes the distance to the
 * statistics manager and shows the saved value again.
 */
using UnityEngine;
using UnityEngine.UI;

public class AllTimeBest : MonoBehaviour
{
    private Text t;

    void Start()
    {
        t = GetComponent<Text>();
        t.text = PlayerPrefs.GetInt("Longest Jump").ToString();
    }
    public void setAllTimeBest(float distance)
    {
        if (GameManager.Instance._foul)
            return;

            StatisticsManager.Instance.checkIfIsBetter_Int("Longest Jump", (int)distance);
        t.text = PlayerPrefs.GetInt("Longest Jump").ToString();
    }
}
