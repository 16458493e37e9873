using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Has no behaviour; attaching it does nothing.
/// </summary>
public class newPlayerButtonDisableAnimation : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
