/*
 * Component carrying one inspector-set vector named oppositeDirection.
 */
using UnityEngine;

public class Wall : MonoBehaviour
{
  public Vector3 oppositeDirection;
}
