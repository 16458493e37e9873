// The effect samples scene, in code: XP_Manager with its two samples and their effects.
using UnityEngine;
using Xft;

public static class XffectScene
{
    public static void Build()
    {
        GameObject cam = new GameObject("Main Camera");
        // Tagged so that lookups by the MainCamera tag, such as GameObject.FindWithTag, can find
        // this camera.
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();

        XP_LightEnergy lightEnergy = new GameObject("LightEnergy").AddComponent<XP_LightEnergy>();
        lightEnergy.LightEnergy = Effect("LightEnergyEffect");
        lightEnergy.Exp = Effect("ExpEffect");

        XP_SoulTrails soulTrails = new GameObject("SoulTrails").AddComponent<XP_SoulTrails>();
        soulTrails.Souls = Effect("SoulsEffect");
        soulTrails.Target = new GameObject("SoulTarget").transform;

        // Both samples go into the manager's Projectiles array, light energy first, so each must
        // be an XP_Controller for this assignment to compile.
        new GameObject("XP_Manager").AddComponent<XP_Manager>().Projectiles = new XP_Controller[] { lightEnergy, soulTrails };
    }

    static XffectComponent Effect(string name)
    {
        GameObject go = new GameObject(name);
        XffectComponent effect = go.AddComponent<XffectComponent>();
        // The effect object is switched off right after its component is added, so the component
        // stays inactive until something activates it, while the caller still gets the component.
        go.SetActive(false);
        return effect;
    }
}
