/*
 * Forwards each Raise call, with its CountableUser, to the listeners of the serialized UnityEvent.
 */
using UnityEngine;

public class EventRaiser_CountableUser : MonoBehaviour {
    [SerializeField] public UnityEvent_CountableUser Event;
    public void Raise(CountableUser item) {  Event.Invoke(item);  }
}
