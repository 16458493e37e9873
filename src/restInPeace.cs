/*
 * Turns a body part into a corpse when FoulEvetSystem.Rest fires: it moves the part to layer 13,
 * reparents limbs to the torso, frees hinge motors and limits, disables the cached MonoBehaviours,
 * then re-enables raajaIrti and tints the part. While live, hitting a layer-13 part or a "Hiekka"
 * object asks GameManager for a bounce. The cached components are filled in Start, so Rest
 * handling relies on Start having run.
 */
using UnityEngine;

public class restInPeace : MonoBehaviour {

	private MonoBehaviour[] comps;
	public bool isTorso;
	public bool isHead;
	private Rigidbody2D _rigidbody;
	public bool ingoreSandBoost;
	public bool IngoreDeadBoos;
	private SpriteRenderer sr;
	private bool doNotRandomize;

	public bool gingerHead;
	private SpriteRenderer mullet;
	private raajaIrti _raajaIrti;
	private bool changeColor;
	private bool _enabled =true;

	void Awake()
	{
		_rigidbody = GetComponent<Rigidbody2D> ();
		_raajaIrti = GetComponent<raajaIrti> ();
	}

	void Start () {

		if (gingerHead) {
			mullet = transform.FindChild ("Mullet").GetComponent<SpriteRenderer> ();

		}

		sr = GetComponent<SpriteRenderer> ();
		GameManager.Instance.allRigidBodiesInScene.Add (this._rigidbody);

		// Range(1, 200) on ints yields 1 to 199, so each roll hits with a 1-in-199 chance; if both
		// hit, the second roll wins.
		if (Random.Range (1, 200) == 2) {
			ingoreSandBoost = false;
			IngoreDeadBoos = false;

		}

		if (Random.Range (1, 200) == 2) {
			ingoreSandBoost = true;
			IngoreDeadBoos = true;
		}
	
		comps = GetComponents<MonoBehaviour> ();
	}


	void OnEnable()
	{
		FoulEvetSystem.Rest += this._restInPeace;
	}

	void OnDisable()
	{
		FoulEvetSystem.Rest -= this._restInPeace;
	}

	void _restInPeace()
	{
		gameObject.layer = 13;
		name = "Kuollut";

		if (gingerHead) {
			mullet.color = GameManager.Instance.deadColor;
		}



		if (!isTorso) {
			transform.parent = null;
			transform.parent = GameManager.Instance.GetTorso ().transform;
		}

		foreach (HingeJoint2D hj in GetComponents<HingeJoint2D>()) {
			hj.useMotor = false;
			hj.useLimits = false;
		}

		foreach (MonoBehaviour mb in comps) {
			mb.enabled = false;
		}


		_raajaIrti.enabled = true;

		// Set only by the high-speed kill path, which skips the dead tint and leaves _enabled
		// true.
		if (changeColor)
			return;

		if(!GameManager.Instance.doNotRandomize)
			sr.color = GameManager.Instance.deadColor;


		this._enabled = false;
	}

	void OnCollisionEnter2D(Collision2D col)
	{


		if (_enabled && !GameManager.Instance.deadBounce) {
			if (gameObject.layer != 13) {
				if (col.gameObject.layer == 13) {
					if (!IngoreDeadBoos) {
						
						GameManager.Instance.useDeadBounce (col.transform.position);

						if (GameManager.Instance.GetTorso ().velocity.x > GameManager.Instance.breakSpeed || GameManager.Instance.spin) {
							col.gameObject.GetComponent<raajaIrti> ().irrota ();
						}

						if (!isTorso) {
							
							if (isHead) {
								return;
							}
							
							// With breakSpeed 5, the torso's x velocity must exceed 15 to kill and
							// detach this limb.
							if (GameManager.Instance.GetTorso ().velocity.x > (GameManager.Instance.breakSpeed * 3f)) {
								
								_raajaIrti.isLive = true;
								changeColor = true;
								_restInPeace ();
								_raajaIrti.irrota ();
								
							}
						}

						
					}
				}
			}
			
			if (col.transform.tag == "Hiekka") {
				if (!ingoreSandBoost) {
					Vector3 pos = transform.position;
					// Sand bounces always start at y = -8, whatever the part's height.
					pos.y = -8f;
					GameManager.Instance.useSandBounce (pos);	
				}
			}
		}
		
		
	}
	
	void OnBecameInvisible () {

		// Parts that go off-screen are put to sleep if they are awake or on layer 13.
		if (!_rigidbody.IsSleeping () || gameObject.layer == 13) {
			_rigidbody.Sleep ();
		}
	}
}
