using UnityEngine;

public class newIconAnimation : MonoBehaviour {

 
    public AnimationClip theAnim;
    private Animator anim;

    void Awake()
    {
        anim = GetComponent<Animator>();

    }

    void OnEnable()
    {

        anim.Play("newBoostIcon");
        // Hides after one clip length; each later enable plays the icon again and schedules
        // another hide.
        Invoke("disable", theAnim.length);
    }

    //Disable the GameObject. Called using Invoke() in OnEnable() once the animation has finished.
    void disable()
    {

        gameObject.SetActive(false);
    }

}
