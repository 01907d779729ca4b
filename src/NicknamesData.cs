/*
 * Asset holding the list of nicknames that NicknamesManager draws from and returns to.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "IOUtils/Data/NicknamesData")]
public class NicknamesData : ScriptableObject
{
    public List<string> names;
}
