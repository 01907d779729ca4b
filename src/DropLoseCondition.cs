/// <summary>
/// How a drop goes: dropped on death, removed on death, or removed on use.
/// </summary>
public enum DropLoseCondition
{
    DropOnDie,
    RemoveOnDie,
    RemoveOnUsage
}
