/*
 * Hides the base Awake, runs it, then resets defense whenever the target build spawns.
 */
using UnityEngine;

public class DefenseSetter_TargetBuild : BaseDefenseSetter
{
    public TargetBuild targetBuild;
    protected new void Awake()
    {
        base.Awake();
        targetBuild.EOnSpawn += new IOUtils.Spawnable.DOnSpawn(OnSpawned);
    }
}
