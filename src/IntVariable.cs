/*
 * Asset holding an int that converts implicitly to and from int; SetDefault copies the value of
 * another IntVariable asset, so defaultValue must be assigned first.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "IOUtils/Variables/IntVariable")]
public class IntVariable : Variable
{
  [SerializeField] public IntVariable defaultValue;
  public int value;

  public IntVariable(int value)
  {
    this.value = value;
  }

  public override void SetDefault()
  {
    value = defaultValue.value;
  }

  public static implicit operator int(IntVariable reference)
  {
    return reference.value;
  }

  public static implicit operator IntVariable(int value)
  {
    return new IntVariable(value);
  }
}
