/// <summary>
/// Which side an effect reaches: Self or Other, with Self as zero.
/// </summary>
public enum EffectTarget
{
    Self,
    Other
}
