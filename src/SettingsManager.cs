/*
 * Slides a settings panel vertically between hidden and visible anchors while spinning an icon,
 * using a loop of Invoke calls instead of Update. _ChangeState flips IsVisible, cancels any slide
 * in progress, starts invoke and triggers the icon animator's CW or CCW state. Hiding also drops
 * the runner state from 1 to 0. Each invoke call moves the panel toward the target y, then
 * schedules itself again with zero delay until it arrives. On arrival it snaps to the anchor and
 * triggers Idle.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsManager : MonoBehaviour
{

    public RectTransform hidePosition, visiblePosition, settingsIcon;
    Animator settingsIconAnim;

    float visibleY, hideY;
    public bool IsVisible;
    RectTransform _transform;

    [SerializeField]
    private float lerpTime = 1f;

    [SerializeField]
    private Vector3 rotate;

    bool rolling;



    // Use this for initialization
    void Start()
    {
        _transform = GetComponent<RectTransform>();
        visibleY = visiblePosition.position.y;
        hideY = hidePosition.position.y;

        _transform.position = hidePosition.position;
        settingsIconAnim = GameObject.Find("SettingsImage").GetComponent<Animator>();
        

        
    }

    void invoke()
    {

        if (IsVisible)
        {
            Vector3 nextY = _transform.position;


            // Each call moves at most lerpTime times deltaTime; at lerpTime 1 and 60 fps, that is
            // about 0.017 units.
            nextY.y = Mathf.MoveTowards(transform.position.y, visibleY, lerpTime * Time.deltaTime);
            _transform.position = nextY;

            // The icon's world rotation is read and rotate is added, but the result is written to
            // its local angles.
            Vector3 oldRotate = settingsIcon.rotation.eulerAngles;
            oldRotate += rotate;
            settingsIcon.localEulerAngles = oldRotate;

            // MoveTowards stops exactly at visibleY, so arriving ends the loop, and a y already at
            // or below visibleY ends it at once.
            if (_transform.position.y <= visibleY)
            {
                transform.position = visiblePosition.position;
                settingsIconAnim.SetTrigger("Idle");
                
                CancelInvoke();
                return;
            }

        }
        else
        {
            Vector3 nextY = _transform.position;

            nextY.y = Mathf.MoveTowards(transform.position.y, hideY, lerpTime * Time.deltaTime);
            _transform.position = nextY;

            Vector3 oldRotate = settingsIcon.rotation.eulerAngles;
            oldRotate -= rotate;
            settingsIcon.localEulerAngles = oldRotate;

            if (_transform.position.y >= hideY)
            {
                _transform.position = hidePosition.position;
                settingsIconAnim.SetTrigger("Idle");
                CancelInvoke();
                return;

            }

        }
        // Rescheduling keeps the slide going until one of the arrival branches cancels it.
        Invoke("invoke", 0);
        
    }
    public void _ChangeState()
    {
        // Cancelling first stops a slide in progress, so only one loop runs after a reversal.
        CancelInvoke();
        IsVisible = !IsVisible;

        if (!IsVisible)
        {
            Invoke("invoke", 0);
            settingsIconAnim.SetTrigger("CCW");

            if (GameManager.Instance.getRunnerState() == 1)
                GameManager.Instance.setRunnerState(0);


        }
        else
        {
            Invoke("invoke", 0);
            settingsIconAnim.SetTrigger("CW");
        }
    }




}
