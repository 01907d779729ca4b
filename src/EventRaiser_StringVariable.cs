/*
 * Fires an inspector-wired UnityEvent with the given StringVariable when Raise runs.
 */
using UnityEngine;

public class EventRaiser_StringVariable : MonoBehaviour
{
    [SerializeField]
    public UnityEvent_StringVariable Event;

    public void Raise(StringVariable item)
    {
        Event.Invoke(item);
    }
}
