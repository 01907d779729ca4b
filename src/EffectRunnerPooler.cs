/*
 * Keeps EffectRunner instances for reuse: GetEffectRunner hands out the oldest passive runner or
 * makes a new one, and EOnEffectDestroy moves a runner back to the passive list.
 */
using System.Collections.Generic;
using UnityEngine;

public class EffectRunnerPooler : MonoBehaviour
{
    /// <summary>
    /// Runners here wait for reuse; active ones are those handed out.
    /// </summary>
    public List<EffectRunner> pasiveEffectRunners;
    public List<EffectRunner> activeEffectRunners;

    EffectRunner effectRunner;
    void Awake()
    {
        pasiveEffectRunners = new List<EffectRunner>();
        activeEffectRunners = new List<EffectRunner>();
    }

    public EffectRunner GetEffectRunner()
    {
        if (pasiveEffectRunners.Count > 0)
        {
            return ReturnEffectRunner();
        }

        effectRunner = new EffectRunner();
        // Subscribed once at creation, so every later destruction returns this runner to the pool;
        // callers still reset it with SetEffectRunner.
        effectRunner.EOnEffectDestroy += OnEffectRunnerDone;
        pasiveEffectRunners.Add(effectRunner);

        return ReturnEffectRunner();
    }

    EffectRunner ReturnEffectRunner()
    {
        effectRunner = pasiveEffectRunners[0];
        // Taken from the front, so runners are reused in the order they came back.
        pasiveEffectRunners.RemoveAt(0);
        activeEffectRunners.Add(effectRunner);
        return activeEffectRunners[activeEffectRunners.Count - 1];
    }

    public void OnEffectRunnerDone(EffectRunner effectRunner)
    {
        activeEffectRunners.Remove(effectRunner);
        pasiveEffectRunners.Add(effectRunner);
    }
}
