/*
 * Forwards each CountableUser that the assigned Event raises to Response, but only between enable
 * and disable.
 */
using UnityEngine;

[System.Serializable]
public class GameEventListener_CountableUser : GameEventListener<CountableUser>
{
    public GameEvent_CountableUser Event;
    public UnityEvent_CountableUser Response;
    public GameEventListener_CountableUser(){}

    /// <summary>
    /// Event must be assigned before enabling, or this call throws on a null reference.
    /// </summary>
    protected override void OnEnable()  { Event.RegisterListener(this);    }
    protected override void OnDisable() { Event.UnregisterListener(this);   }
    public override void OnEventRaised(CountableUser item) { Response.Invoke(item);   }
}
