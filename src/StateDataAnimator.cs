/*
 * Fires the animator trigger named by scaleAnimationName each time the player spawns.
 */
using UnityEngine;

public class StateDataAnimator : MonoBehaviour
{
    public Player player;
    public Animator animator;
    public string scaleAnimationName;

    private void Awake()
    {
        player.EOnSpawn += OnPlayerRespawn;
    }

    public void OnPlayerRespawn(IOUtils.Spawnable source)
    {
        // The name must match a trigger in the animator.
        animator.SetTrigger(scaleAnimationName);
    }
}
