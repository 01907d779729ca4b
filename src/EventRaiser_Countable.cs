/*
 * Forwards each Raise call, with its Countable, to the listeners of the serialized UnityEvent.
 */
using UnityEngine;

public class EventRaiser_Countable : MonoBehaviour {
    [SerializeField] public UnityEvent_Countable Event;
    public void Raise(Countable item) {  Event.Invoke(item);  }
}
