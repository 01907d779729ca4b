/*
 * Asset, created from the inspector menu, that holds a list of StringVariable assets.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "IOUtils/SkillUtils/ActiveSkillPack")]
public class ActiveSkillsPack : ScriptableObject
{
  [SerializeField] public List<StringVariable> activeSkillNames;

}
