/*
 * Asset pairing a list of AI logic assets with a think time.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "IOUtils/AI/AI")]
public class AI : ScriptableObject
{
    public List<AILogic> logics;

    public float thinkTime;
}
