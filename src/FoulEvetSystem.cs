/*
 * Raises two static events: startBroadCast fires Foul and RestInPeacex fires Rest, each only when
 * there is a subscriber. Subscribers are shared by every instance.
 */
using UnityEngine;

public class FoulEvetSystem : MonoBehaviour {

    public delegate void FoulAction();
    public static  event FoulAction Foul;
    
    public delegate void RestInPeace();
    public static event RestInPeace Rest;

    public void startBroadCast()
    {
        if(Foul != null)
        {
            Foul();
        }
    }

    public void RestInPeacex()
    {
        if(Rest != null)
        {
            Rest();
        }
    }
}
