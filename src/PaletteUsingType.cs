/// <summary>
/// Two ways a palette is used: FillArea or EncloseArea, FillArea first.
/// </summary>
public enum PaletteUsingType
{
    FillArea,
    EncloseArea
}
