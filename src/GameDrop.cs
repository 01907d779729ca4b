/*
 * A MonoBehaviour with no members, so attaching it adds no behaviour.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UIElements;

public class GameDrop : MonoBehaviour
{

}
