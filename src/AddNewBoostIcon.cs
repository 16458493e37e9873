/*
 * Ignores its first enable; each later enable starts the icon animation, then one second later
 * sets the icon to newIconState.
 */
using UnityEngine;

public class AddNewBoostIcon : MonoBehaviour
{
    public int newIconState;
    private bool firstTime;

    void OnEnable()
    {
        if (!firstTime)
        {
            firstTime = true;
            return;
        }
        GameManager.Instance.iconAnimationActive();
        Invoke("useBonus", 1.0f);
    }

    private void useBonus()
    {
        GameManager.Instance.changeIconState(newIconState);
    }
}
