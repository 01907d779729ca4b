/*
 * Plays the "Shine" animator trigger when its Drop raises EOnShine, and sets "Idle" whenever the
 * object is disabled, for example when it is collected.
 */
using UnityEngine;

public class DropShiningSetter:MonoBehaviour
{
    public Animator animator;
    public Drop drop;

    private void Awake()
    {
        drop.EOnShine += Shine;
    }

    public void Shine()
    {
        animator.SetTrigger("Shine");
    }

    private void OnDisable()
    {
        animator.SetTrigger("Idle");
    }
}
