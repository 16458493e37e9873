/*
 * Base component with an Activate that does nothing and help text "null".
 */
using UnityEngine;

namespace Xft
{
    public class XP_Controller : MonoBehaviour
    {

        public virtual void Activate()
        {
        }

        public virtual string GetHelpInfo()
        {
            return "null";
        }

    }
}
