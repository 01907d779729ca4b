/*
 * Relays Drop payloads from the Event asset to Response, registering on enable and unregistering
 * on disable.
 */
using UnityEngine;

[System.Serializable]
public class GameEventListener_Drop : GameEventListener<Drop>
{
    public GameEvent_Drop Event;
    public UnityEvent_Drop Response;
    public GameEventListener_Drop(){}

    protected override void OnEnable()  { Event.RegisterListener(this);    }
    /// <summary>
    /// Undoes the add in OnEnable, so the listener list stays balanced.
    /// </summary>
    protected override void OnDisable() { Event.UnregisterListener(this);   }
    public override void OnEventRaised(Drop item) { Response.Invoke(item);   }
}
