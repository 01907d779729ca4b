/*
 * Fires an inspector-wired UnityEvent with the given EventBasedEffect when Raise runs.
 */
using UnityEngine;

public class EventRaiser_EventBasedEffect : MonoBehaviour
{
    [SerializeField]
    public UnityEvent_EventBasedEffect Event;

    public void Raise(EventBasedEffect item)
    {
        Event.Invoke(item);
    }
}
