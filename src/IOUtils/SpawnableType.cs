/*
 * Declares SpawnableType inside IOUtils with Player, TargetBuild and EnviorementObje kinds.
 */
namespace IOUtils
{
    public enum SpawnableType
    {
        Player,
        TargetBuild,
        EnviorementObje
    }
}
