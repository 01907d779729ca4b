/*
 * Asset holding a float; SetDefault resets value to defaultValue, and implicit conversions let it
 * pass as a float either way, building a new instance from a plain float.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "IOUtils/Variables/FloatVariable")]
public class FloatVariable : Variable
{
  public float defaultValue;
  public float value;

  public FloatVariable(float value)
  {
    this.value = value;
  }

  public override void SetDefault()
  {
    value = defaultValue;
  }

  public static implicit operator float(FloatVariable reference)
  {
    return reference.value;
  }

  public static implicit operator FloatVariable(float value)
  {
    return new FloatVariable(value);
  }
}
