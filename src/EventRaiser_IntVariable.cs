/*
 * Fires an inspector-wired UnityEvent with the given IntVariable when Raise runs.
 */
using UnityEngine;

public class EventRaiser_IntVariable : MonoBehaviour
{
    [SerializeField]
    public UnityEvent_IntVariable Event;

    public void Raise(IntVariable item)
    {
        Event.Invoke(item);
    }
}
