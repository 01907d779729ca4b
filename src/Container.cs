/*
 * Abstract ScriptableObject base; every concrete subclass must implement the parameterless
 * SetDefault.
 */
using UnityEngine;

public abstract class Container : ScriptableObject
{
  public abstract void SetDefault();
}
