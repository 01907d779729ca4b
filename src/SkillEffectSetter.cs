/*
 * Declares an event that passes a SkillEffectPack, with two public handlers taking a SkillSetter
 * or a SkillEffectPack.
 */
using UnityEngine;

public class SkillEffectSetter : MonoBehaviour
{
  public delegate void DOnNewSkillEffector(SkillEffectPack skillEffectPack);
  public event DOnNewSkillEffector EOnNewSkillEffector;

  public void NewSkillController(SkillSetter skillSetter)
  {
  }

  public void NewSkillEffector(SkillEffectPack skillEffectPack)
  {
  }
}
