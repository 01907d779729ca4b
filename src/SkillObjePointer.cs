/*
 * Component holding inspector-set links to a SkillObjeController and an Effector.
 */
using UnityEngine;

public class SkillObjePointer : MonoBehaviour
{
  public SkillObjeController skillObjeController;
  public Effector effector;
}
