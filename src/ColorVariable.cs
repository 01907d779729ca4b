/*
 * Asset that wraps one Color value for other objects to reference.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "IOUtils/Variables/ColorVariable")]
public class ColorVariable : ScriptableObject
{
  public Color color;
}
