/*
 * The first component to wake becomes the static instance; later ones destroy only themselves, not
 * their GameObject.
 */
using UnityEngine;

public class CoroutineRunner : MonoBehaviour
{
  public static CoroutineRunner instance = null;
  void Awake()
  {
    if(instance == null)
    {
      instance = this;
    }
    if(instance != this)
    {
      Destroy(this);
    }
  }
}
