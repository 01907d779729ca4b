/*
 * Fires an inspector-wired UnityEvent with the given Drop when Raise runs.
 */
using UnityEngine;

public class EventRaiser_Drop : MonoBehaviour
{
    [SerializeField]
    public UnityEvent_Drop Event;

    public void Raise(Drop item)
    {
        Event.Invoke(item);
    }
}
