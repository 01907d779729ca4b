/*
 * Fires an inspector-wired UnityEvent with the given TwoObject when Raise runs.
 */
using UnityEngine;

public class EventRaiser_TwoObject : MonoBehaviour
{
    [SerializeField]
    public UnityEvent_TwoObject Event;

    public void Raise(TwoObject item)
    {
        Event.Invoke(item);
    }
}
