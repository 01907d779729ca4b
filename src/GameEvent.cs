/*
 * Asset event with no payload: listeners register and unregister themselves, and Raise calls each
 * one's OnEventRaised by index in registration order.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "IOUtils/Events/GameEvent")]
public class GameEvent : ScriptableObject
{
    private List<GameEventListener> listeners =
        new List<GameEventListener>();

    public void Raise()
    {
        for (int i = 0; i < listeners.Count; i++)
            listeners[i].OnEventRaised();
    }

    public virtual void RegisterListener(GameEventListener listener)
    {
        listeners.Add(listener);
    }

    /// <summary>
    /// Remove drops only the first match, so a listener registered twice still gets called once.
    /// </summary>
    public virtual void UnregisterListener(GameEventListener listener)
    {
        listeners.Remove(listener);
    }
}
