/*
 * With a one-in-8013 chance at start, shows soini on this head and stores it as all three of
 * Head's face sprites, then plays the random-effect sound.
 */
using UnityEngine;

public class HeadSpriteManager : MonoBehaviour {




    [SerializeField]
    Sprite soini;

    Head head;
    SpriteRenderer spriteRenderer;

    // Use this for initialization
    void Start () {
        if (Random.Range(1, 8014) == 3333)
        {
            head = GetComponent<Head>();
            spriteRenderer = GetComponent<SpriteRenderer>();

            spriteRenderer.sprite = soini;
            // Head's face sprites are overwritten too, so later changeSprite calls keep showing
            // soini.
            head.sad = soini;
            head.happy = soini;
            head.normal = soini;


            GameManager.Instance.audioRandomEffect();

        }
	}
}
