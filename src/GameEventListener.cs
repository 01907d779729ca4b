/*
 * Base for typed listener components: subclasses supply OnEnable, OnDisable and OnEventRaised,
 * which handles the raised item.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

[Serializable]
public abstract class GameEventListener<T> : MonoBehaviour
{
    protected abstract void OnEnable();

    protected abstract void OnDisable();

    public abstract void OnEventRaised(T item);
}
