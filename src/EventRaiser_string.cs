/*
 * Fires an inspector-wired UnityEvent with the given string when Raise runs.
 */
using UnityEngine;

public class EventRaiser_string : MonoBehaviour
{
    [SerializeField]
    public UnityEvent_string Event;

    public void Raise(string item)
    {
        Event.Invoke(item);
    }
}
