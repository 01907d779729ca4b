/*
 * Fires an inspector-wired UnityEvent with the given FloatVariable when Raise runs.
 */
using UnityEngine;

public class EventRaiser_FloatVariable : MonoBehaviour
{
    [SerializeField]
    public UnityEvent_FloatVariable Event;

    public void Raise(FloatVariable item)
    {
        Event.Invoke(item);
    }
}
