/// <summary>
/// Two sprite sizes, x64 and x128, with x64 as the zero default.
/// </summary>
public enum SpriteSize
{
    x64,
    x128
}
