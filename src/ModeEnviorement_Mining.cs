/*
 * Holds the mine parent transform and mine spawn pack references, with no logic.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UIElements;

public class ModeEnviorement_Mining : MonoBehaviour
{
    public Transform mineParent;
    public SpawnPack mineSpawnPlace;
}
