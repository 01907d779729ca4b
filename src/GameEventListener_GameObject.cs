/*
 * Passes each GameObject raised by Event on to Response while this listener is enabled.
 */
using UnityEngine;

[System.Serializable]
public class GameEventListener_GameObject : GameEventListener<GameObject>
{
    public GameEvent_GameObject Event;
    public UnityEvent_GameObject Response;
    public GameEventListener_GameObject(){}

    /// <summary>
    /// Each enable adds one entry to the event's list, and the matching disable removes it.
    /// </summary>
    protected override void OnEnable()  { Event.RegisterListener(this);    }
    protected override void OnDisable() { Event.UnregisterListener(this);   }
    public override void OnEventRaised(GameObject item) { Response.Invoke(item);   }
}
