/// <summary>
/// Two leagues, Bronze and Diamond, with Bronze as the zero default.
/// </summary>
public enum League
{
    Bronze,
    Diamond
}
