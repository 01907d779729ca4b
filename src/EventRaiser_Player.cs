/*
 * Fires an inspector-wired UnityEvent with the given Player when Raise runs.
 */
using UnityEngine;

public class EventRaiser_Player : MonoBehaviour
{
    [SerializeField]
    public UnityEvent_Player Event;

    public void Raise(Player item)
    {
        Event.Invoke(item);
    }
}
