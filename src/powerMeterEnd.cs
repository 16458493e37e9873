/*
 * Runs the power meter display. increasePower widens the middle bar by value and slides the mask
 * right by a share of the screen width, while each running physics step takes back a quarter of
 * both. moveParts reads getScale to decide whether limbs get full launch force.
 */
using UnityEngine;

public class powerMeterEnd : MonoBehaviour {
    public float value;
    public RectTransform mask;
    public RectTransform fillMeter;
    public float saataja;
    private float maskMoveValue;
    private float maxX;
    private Vector3 maskStartPosition;
    [SerializeField]
    private RectTransform kisavoimaAlku;
    private RectTransform parent;
    private RectTransform trueTransform;
    private RectTransform middle;

    // Use this for initialization
    void Start() {
        middle = GetComponent<RectTransform>();
        maxX = fillMeter.position.x;
        maskStartPosition = mask.position;
        maskMoveValue = Screen.width * saataja;
    }

    void FixedUpdate() {
        if (GameManager.Instance.getRunnerState() == 1) {
			// The bar shrinks only while wider than 1.23. With value 0.1, each press adds 0.1 and
			// each step removes 0.025.
			if (middle.localScale.x > 1.23f)
				{
	            Vector3 kisaValue = middle.localScale;
	            kisaValue.x = middle.localScale.x - value / 4f;
	            middle.localScale = kisaValue;
			}

            Vector3 moveValue = mask.position;

            moveValue.x = mask.position.x - (maskMoveValue / 4f);
            
            // Only an upper bound applies: a mask pushed past the fill end snaps back to maxX on
            // the next running step.
            if (moveValue.x > maxX) {
                moveValue.x = maxX;
            }
            mask.position = moveValue;
        }
    }

    public void increasePower() {
		Vector3 kisaValue = middle.localScale;
		kisaValue.x = middle.localScale.x + value;
		middle.localScale = kisaValue;

        Vector3 moveValue = mask.position;

        moveValue.x = mask.position.x + maskMoveValue;
        mask.position = moveValue;

    }

    public float getScale() {
        return middle.localScale.x;
    }

    public void reset() {
        Vector3 scale = transform.localScale;
        scale.x = 1;
        middle.localScale = scale;
        mask.position = maskStartPosition;
    }
}
