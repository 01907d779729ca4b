using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
public class GameEventListener : MonoBehaviour
{
    public GameEvent Event;
    public UnityEvent Response;

    /// <summary>
    /// Registers while enabled, as the payload listeners do.
    /// </summary>
    protected virtual void OnEnable()  { Event.RegisterListener(this);    }
    protected virtual void OnDisable() { Event.UnregisterListener(this);   }
    public virtual void OnEventRaised() { Response.Invoke();   }
}
