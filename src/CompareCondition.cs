/// <summary>
/// Comparison kinds; the arena's level entry in BuildMatch uses GreaterEqual.
/// </summary>
public enum CompareCondition
{
    Equal,
    Lower,
    LowerEqual,
    Greater,
    GreaterEqual
}
