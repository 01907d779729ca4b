/*
 * Non-generic subclass of UnityEvent<Countable>, marked serializable so it can be stored in
 * fields.
 */
using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
public class UnityEvent_Countable : UnityEvent<Countable> {}
