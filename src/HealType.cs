/// <summary>
/// Four heal measures: constant, percentage, percentage of lost, percentage of remaining.
/// </summary>
public enum HealType
{
    constant,
    percentage,
    percentageOfLost,
    percentageOfRemain
}
