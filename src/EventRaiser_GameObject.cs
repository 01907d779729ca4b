/*
 * Fires an inspector-wired UnityEvent with the given GameObject when Raise runs.
 */
using UnityEngine;

public class EventRaiser_GameObject : MonoBehaviour
{
    [SerializeField]
    public UnityEvent_GameObject Event;

    public void Raise(GameObject item)
    {
        Event.Invoke(item);
    }
}
