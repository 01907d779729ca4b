/*
 * Adds no members, so the IO mode uses EnviorementSetter behaviour unchanged.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UIElements;

public class EnviorementSetter_IO : EnviorementSetter
{

}
