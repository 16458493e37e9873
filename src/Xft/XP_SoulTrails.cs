/*
 * Demo controller that aims the soul effect's gravity and collision goals at Target under the
 * "soul" key before starting it. Its help text names two tutorial folders.
 */
using UnityEngine;

namespace Xft
{
    public class XP_SoulTrails : XP_Controller
    {
        public XffectComponent Souls;
        public Transform Target;

        public override void Activate()
        {
            Souls.SetGravityGoal(Target, "soul");
            Souls.SetCollisionGoalPos(Target, "soul");
            Souls.Active();
        }

        public override string GetHelpInfo()
        {
            string strInfo = "'SoulTrails' used SubEmitters and APIs,\n";
            strInfo += "Please check out the Tutorial/SubEmitter' and 'Tutorial/API Usage' folder to learn more\n";

            return strInfo;
        }
    }
}
