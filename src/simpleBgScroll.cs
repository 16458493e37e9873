/*
 * Scrolls this material's texture sideways in step with a body's x velocity. It uses the torso
 * from runner state 2 up and the torso's parent body at state 1 or below, and it freezes while
 * spin is set.
 */
using UnityEngine;

public class simpleBgScroll : MonoBehaviour {

	public float scrollspeed = 0.1f;
	Vector2 velocity ;
	Rigidbody2D player;
	Rigidbody2D moveParts;
	Renderer _renderer;
	
	void Start () 
	{
		player = GameObject.Find("Torso").GetComponent<Rigidbody2D>();
		moveParts = player.transform.parent.GetComponent<Rigidbody2D>();
		_renderer = GetComponent<Renderer>();

	}
	
	void Update () 
	{
		if(GameManager.Instance.spin)
		{
			return;
		}
		
		if(GameManager.Instance.getRunnerState() >= 2)
		{
			velocity = player.velocity;			
			Vector2 offset = _renderer.material.mainTextureOffset;
			// With scrollspeed 0.1, velocity.x 5 and a 0.02 s frame, the offset grows by 0.01.
			offset += new Vector2 (scrollspeed * velocity.x * Time.deltaTime, 0);
			_renderer.material.mainTextureOffset = offset ;	
		}
			
		if(GameManager.Instance.getRunnerState() <= 1)
		{
			// Without a parent body, the last stored velocity is reused.
			if(moveParts != null){
				velocity = moveParts.velocity;			
			}
			Vector2 offset = _renderer.material.mainTextureOffset;
			offset += new Vector2 (scrollspeed * velocity.x * Time.deltaTime, 0);
			_renderer.material.mainTextureOffset = offset ;	
		}
	}
	
	/// <summary>
	/// Rebinds to a new torso and its parent's body, and moves the texture back to zero offset.
	/// </summary>
	public void reset(Rigidbody2D _player)
	{
		player = _player;
		moveParts = player.transform.parent.GetComponent<Rigidbody2D>();
		_renderer.material.mainTextureOffset = Vector2.zero;
	}
}
