/*
 * Shows a skill's sprite and cooldown on a UI button. SetSkill binds a SkillSetter and resets the
 * button to ready. SkillUsed asks the setter to use the skill and, only when that returns true,
 * fills the cooldown image and darkens the button. Update then drains the fill each frame and
 * brightens the button when it empties. RemoveCooldown, also hooked to the setter's
 * remove-all-cooldowns event, ends the cooldown at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillButton : MonoBehaviour
{
  public delegate void DOnSkillUsed(SkillSetter setter);
  public event DOnSkillUsed EOnSkillUsed;

  [ReadOnly] public SkillSetter skillSetter;
  public Button button;
  public CameraFocuser cameraFocuser;
  public Image skillImage;
  public Image cooldownImage;
  public Image buttonColor;
  public Color fadeColorDark;
  public Color fadeColorBright;
  private Player player;
  private bool skillOnCooldown;

  public void SetSkill(SkillSetter skillSetter)
  {
    this.skillSetter = skillSetter;
    skillSetter.EOnRemoveAllCooldowns += RemoveCooldown;
    player = skillSetter.player;
    skillImage.sprite = skillSetter.skill.skillButtonSprite;
    cooldownImage.fillAmount = 0f;
    skillOnCooldown = false;
    buttonColor.color = fadeColorBright;
  }

  public void RemoveCooldown()
  {
    skillOnCooldown = false;
    cooldownImage.fillAmount = 0f;
    buttonColor.color = fadeColorBright;
  }

  void Update()
  {
    if(skillOnCooldown)
    {
      CooldownButtonAnimationRunner();
    }
  }

  public void SkillUsed()
  {
    if(skillSetter.UseSkill())
    {
      skillOnCooldown = true;
      buttonColor.color = fadeColorDark;
      cooldownImage.fillAmount = 1;
    }
  }

  void CooldownButtonAnimationRunner()
  {
    // Drains a full fill over skillCooldownTime seconds; with 4 s and 0.02 s frames, that is 0.005
    // per frame.
    cooldownImage.fillAmount -= Time.deltaTime/skillSetter.skillCooldownTime;
    if(cooldownImage.fillAmount <= 0f)
    {
      skillOnCooldown = false;
      cooldownImage.fillAmount = 0f;
      buttonColor.color = fadeColorBright;
    }
  }
}
