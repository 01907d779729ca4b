/*
 * A building that spawns and can be destroyed. Awake links zero health to OnBuildDestroyed. Spawn
 * shows the object, raises EOnSpawn and then registers with the health setter. Destruction hides
 * the object and raises EOnDie. The events are invoked directly, so they need a subscriber before
 * these calls.
 */
using UnityEngine;
using UnityEngine.Serialization;

public class TargetBuild : IOUtils.Spawnable
{
    public override event DOnSpawn EOnSpawn;
    public override event DOnDie EOnDie;
    
    public HealthSetter healthSetter;

    public Collider2D col;

    protected void Awake()
    {
        healthSetter.EOnHealthZeroed += OnBuildDestroyed;
        SetSpawnableType();
    }

    public override TargetBuild GetBuildSource()
    {
        return this;
    }

    protected override void SetSpawnableType()
    {
        spawnableType = IOUtils.SpawnableType.TargetBuild;
    }

    /// <summary>
    /// Raises the spawn event without showing the object or resetting its health.
    /// </summary>
    public void GameStarted()
    {
        EOnSpawn(this);
    }

    public override void Spawn()
    {
        gameObject.SetActive(true);
        EOnSpawn(this);

        healthSetter.OnSpawned(this);
    }

    public virtual void OnBuildDestroyed(Player destroyer)
    {
        gameObject.SetActive(false);
        
        EOnDie(gameObject);
    }

    public void OnDie()
    {
    }

    public GameObject GetObje()
    {
        return gameObject;
    }
}
