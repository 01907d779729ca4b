/*
 * Forwards each Raise call, with its Achievement, to the listeners of the serialized UnityEvent.
 */
using UnityEngine;

public class EventRaiser_Achievement : MonoBehaviour {
    [SerializeField] public UnityEvent_Achievement Event;
    public void Raise(Achievement item) {  Event.Invoke(item);  }
}
