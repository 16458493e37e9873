using UnityEngine;

/// <summary>
/// Randomly jitters the bar's x scale; getKisaKunto ignores it and always returns 1.
/// </summary>
public class kisaKunto : MonoBehaviour {

    public float arvontaVali;
    private float _kisaKunto;
    public float speed;
    private RectTransform trueTransform;
    private bool isArvonta = true;
    [SerializeField]
    private RectTransform kisaKuntoAlku;
    private RectTransform parent;

	// Use this for initialization
	void Start () {
        trueTransform = GetComponent<RectTransform>();
        Invoke("arvonta", arvontaVali);

	}

    void arvonta() {
        if (isArvonta == true) {
            // A new random target is only drawn while the bar sits right of x 1.23. The timer
            // keeps rescheduling either way.
            if (trueTransform.position.x > 1.23f) {
                _kisaKunto = Random.Range(-1f, 3f);
            }
            Invoke("arvonta", arvontaVali);
        }
    }

	// Update is called once per frame
	void Update () {
        if (isArvonta == true) {
            Vector3 v = trueTransform.localScale;
            // Target width is four times the random value, so it lies between -4 and 12; a
            // negative value mirrors the bar.
            v.x = _kisaKunto * 4;
            trueTransform.localScale = Vector3.MoveTowards(trueTransform.localScale, v, speed * Time.deltaTime);
        }

	}

    public float getKisaKunto() {
        return 1f;
    }

    public void stopArvonta() {
        isArvonta = false;
    }

    /// <summary>
    /// Starts the draw again; a draw still pending is dropped, so only one Invoke chain runs.
    /// </summary>
    public void reset() {
        CancelInvoke("arvonta");
        Invoke("arvonta", arvontaVali);
        isArvonta = true;
    }
}
