/*
 * Fires an inspector-wired UnityEvent with the given float when Raise runs.
 */
using UnityEngine;

public class EventRaiser_float : MonoBehaviour
{
    [SerializeField]
    public UnityEvent_float Event;

    public void Raise(float item)
    {
        Event.Invoke(item);
    }
}
