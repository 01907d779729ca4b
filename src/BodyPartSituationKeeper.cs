/*
 * Records this object's starting local position and rotation on Awake and restores them whenever
 * the referenced player raises EOnDie, so player must be assigned before Awake.
 */
using UnityEngine;

public class BodyPartSituationKeeper : MonoBehaviour
{
    public Player player;

    [ReadOnly]
    public Vector3 transformFirstPosition;
    [ReadOnly]
    public Quaternion transformFirstRotation;

    private void Awake()
    {
        transformFirstPosition = transform.localPosition;
        transformFirstRotation = transform.localRotation;
        player.EOnDie += SetDefault;

    }


    /// <summary>
    /// The GameObject argument is ignored and exists only to match the event signature.
    /// </summary>
    public void SetDefault(GameObject p)
    {
        transform.localPosition = transformFirstPosition;
        transform.localRotation = transformFirstRotation;
    }
}
