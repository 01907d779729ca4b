/// <summary>
/// Two environment object kinds, Piece or Build, with Piece as zero.
/// </summary>
public enum EnviorementObjeType
{
    Piece,
    Build
}
