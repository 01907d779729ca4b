/*
 * Forwards each Raise call, with its Skin, to the listeners of the serialized UnityEvent.
 */
using UnityEngine;

public class EventRaiser_Skin : MonoBehaviour {
    [SerializeField] public UnityEvent_Skin Event;
    public void Raise(Skin item) {  Event.Invoke(item);  }
}
