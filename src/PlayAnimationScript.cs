/*
 * Each time the object is enabled, plays animationName on its own Animator (falling back to the
 * assigned one) and can set an upper-body bool; ChangeAnim fires a named trigger.
 */
using UnityEngine;

public class PlayAnimationScript : MonoBehaviour {

    public Animator animator;

    public bool UseUpperBody;
    public string UpperBodyName;

    public string animationName;

    void OnEnable()
    {

        if (GetComponent<Animator>())
        {

            animator = GetComponent<Animator>();

        }

        if (animator)
        {

            animator.Play(animationName);

        }
        if (UseUpperBody)
        {
            animator.SetBool(UpperBodyName,true);
        }
    }
    public void ChangeAnim(string name)
    {
        animator.SetTrigger(name);
    }


}
