/*
 * Serializable abstract ScriptableObject base; each concrete subclass implements SetDefault.
 */
using UnityEngine;

[System.Serializable]
public abstract class Variable : ScriptableObject
{
  public abstract void SetDefault();
}
