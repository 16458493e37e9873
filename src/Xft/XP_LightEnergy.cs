/*
 * Demo controller that, when activated, starts both assigned effect components and returns help
 * text pointing to the shader tutorial folder.
 */
using UnityEngine;

namespace Xft
{
    public class XP_LightEnergy : XP_Controller
    {
        public XffectComponent LightEnergy;
        public XffectComponent Exp;

        public override void Activate()
        {   
            LightEnergy.Active();
            Exp.Active();
        }

        public override string GetHelpInfo()
        {
            string strInfo = "'LightEnergy' used displacement shaders,\n";
            strInfo += "Please check out the 'Tutorial/AdvanceShader' folder to learn more.\n";

            return strInfo;
        }
    }
}
