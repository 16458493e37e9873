/*
 * Hides every bonus at start, then shows them one at a time as checkForBonus is called. It stops
 * once all bonuses have been shown.
 */
using UnityEngine;

public class BonusManager : MonoBehaviour
{

    [SerializeField]
    private GameObject[] bonuses;
    private int bonusCount = 0;
    private int bonusFragment;

    private RectTransform boostIcons;
    public float bonusOccurs = 5;

    void Start()
    {
        foreach (GameObject go in bonuses)
        {
            go.SetActive(false);
        }
    }

    public void checkForBonus()
    {
        if (bonusCount >= bonuses.Length)
            return;
        // The counter must equal bonusOccurs exactly. With 5, the first bonus appears on the sixth
        // call, after five increments from 0.
        if (bonusFragment == bonusOccurs)
        {
            if (bonuses[bonusCount] != null)
                bonuses[bonusCount].SetActive(true);
            bonusCount++;
            bonusFragment = 0;
        }
        else
            bonusFragment++;

    }

}
