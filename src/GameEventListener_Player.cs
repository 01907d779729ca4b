/*
 * Sends each Player that Event raises on to Response, registering on enable and unregistering on
 * disable.
 */
using UnityEngine;

[System.Serializable]
public class GameEventListener_Player : GameEventListener<Player>
{
    public GameEvent_Player Event;
    public UnityEvent_Player Response;
    public GameEventListener_Player(){}

    protected override void OnEnable()  { Event.RegisterListener(this);    }
    /// <summary>
    /// Removes this listener from Event's list again.
    /// </summary>
    protected override void OnDisable() { Event.UnregisterListener(this);   }
    public override void OnEventRaised(Player item) { Response.Invoke(item);   }
}
