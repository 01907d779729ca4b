/*
 * Asset describing a skill: its evolution links, cooldown, button sprite, AI logics, usage type,
 * and its effect, event and spawned-prefab settings. The constructor copies another skill's
 * settings into a new instance.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "IOUtils/SkillUtils/Skill")]
public class Skill : ScriptableObject
{
  [Header("Evolutions")]
  public Skill baseSkill;
  public Skill nextEvolution;
  public SkillType skillType;
  [Header("Skill Properties")]
  public StringVariable skillName;
  public StringVariable skillElementType;
  public float cooldown;
  public Sprite skillButtonSprite;
  public List<AILogic> skillLogics;
  public List<StringVariable> activateWeapon;
  public SkillUsageType usageType;
  public SkillEffectPack skillEffectPack;
  [Header("Self Usage")]
  public EffectPack effectPack;
  [Header("Event Raiser")]
  public GameEvent gameEvent;
  public GameEvent_EventBasedEffect effectEvent;
  public EventBasedEffect eventPack;
  [Header("Create Object")]
  public Vector3 prefabPositionOffset;
  public SkillLocator skillLocator;
  public GameObject skillPrefab;
  public int poolerObjectCount;
  public GameObject rangePrefab;

  /// <summary>
  /// skillLogics becomes a new list holding the same AILogic entries, while activateWeapon shares
  /// the source's list itself. skillType, skillEffectPack, gameEvent, effectEvent and eventPack are
  /// not copied and keep their defaults.
  /// </summary>
  public Skill(Skill skill)
  {
    skillLogics = new List<AILogic>();
    for(int a = 0; a < skill.skillLogics.Count; a++)
    {
      skillLogics.Add(skill.skillLogics[a]);
    }
    skillButtonSprite = skill.skillButtonSprite;
    cooldown = skill.cooldown;
    rangePrefab = skill.rangePrefab;
    skillPrefab = skill.skillPrefab;
    skillName = skill.skillName;
    skillElementType = skill.skillElementType;
    activateWeapon = skill.activateWeapon;
    nextEvolution = skill.nextEvolution;
    baseSkill = skill.baseSkill;
    prefabPositionOffset = skill.prefabPositionOffset;
    skillLocator = skill.skillLocator;
    usageType = skill.usageType;
    effectPack = skill.effectPack;
    poolerObjectCount = skill.poolerObjectCount;
  }
}
