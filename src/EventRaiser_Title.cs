/*
 * Fires an inspector-wired UnityEvent with the given Title when Raise runs.
 */
using UnityEngine;

public class EventRaiser_Title : MonoBehaviour
{
    [SerializeField]
    public UnityEvent_Title Event;

    public void Raise(Title item)
    {
        Event.Invoke(item);
    }
}
