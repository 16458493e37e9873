/*
 * Draws a Next button that steps through the Projectiles array, activating each entry in turn and
 * showing the current entry's help text below it.
 */
using UnityEngine;

namespace Xft
{
    public class XP_Manager : MonoBehaviour
    {
        public XP_Controller[] Projectiles;

        protected int mCurIndex;

        // Use this for initialization
        void Start()
        {
            mCurIndex = -1;
        }

        void OnGUI()
        {
            if (GUI.Button(new Rect(0, 0, 200, 30), "Next"))
            {
                int iLen = Projectiles.Length;
                // Increments, then wraps: with three entries, -1 becomes 0 on the first press, and
                // 2 wraps back to 0.
                mCurIndex = ++mCurIndex % iLen;

                Projectiles[mCurIndex].Activate();
            }

            if (-1 < mCurIndex)
                GUI.Label(new Rect(0, 40, 200, 200), Projectiles[mCurIndex].GetHelpInfo());
        }
    }
}
