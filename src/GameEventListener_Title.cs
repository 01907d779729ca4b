/*
 * Passes each Title raised by Event on to Response while this listener is enabled.
 */
using UnityEngine;

[System.Serializable]
public class GameEventListener_Title : GameEventListener<Title>
{
    public GameEvent_Title Event;
    public UnityEvent_Title Response;
    public GameEventListener_Title(){}

    protected override void OnEnable()  { Event.RegisterListener(this);    }
    /// <summary>
    /// Matches the add in OnEnable, so repeated toggling leaves no extra entries.
    /// </summary>
    protected override void OnDisable() { Event.UnregisterListener(this);   }
    public override void OnEventRaised(Title item) { Response.Invoke(item);   }
}
