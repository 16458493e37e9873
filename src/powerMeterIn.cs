using UnityEngine;

/// <summary>
/// Pins a UI element to the position it had at Start, undoing any layout or parent movement every
/// frame.
/// </summary>
public class powerMeterIn : MonoBehaviour {
    public RectTransform _rectTransform;
    Vector3 target;
    
	// Use this for initialization
	void Start () {
        target = _rectTransform.position;

	}
	
	// Update is called once per frame
	void Update () {
        if (_rectTransform.position != target)
        _rectTransform.position = target;
	}
}
