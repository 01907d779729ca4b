/*
 * Runs one skill at a time for the player. RunSkill locks, stores the skill setter, raises
 * EOnSkillUsed and ESkillUsageLocked, and triggers the skill's animation. Animation events then
 * call the forwarding methods on the stored setter, and OnAnimationEnd, which also runs on death,
 * unlocks. Weapon parts can be disabled and, when set to, re-enabled after a delay by a coroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = System.Object;
using Random = UnityEngine.Random;

public class SkillController : MonoBehaviour
{
    public Player player;
    [ReadOnly]public SkillSetter skillSetter;

    /// <summary>
    /// While true, RunSkill ignores further requests.
    /// </summary>
    public bool locked;

    

    public delegate void DSkillUsageLocked(bool createText);

    public event DSkillUsageLocked ESkillUsageLocked;
    
    public delegate void DSkillUsageUnlocked();

    public event DSkillUsageUnlocked ESkillUsageUnlocked;

    public delegate void DOnSkillUsed();

    public event DOnSkillUsed EOnSkillUsed;
    
    private void Awake()
    {
        locked = false;
        player.EOnDie += OnPlayerDie;
    }

    public void RunSkill(SkillSetter skillSetter)
    {
        if (locked==false)
        {
            locked = true;
            // Stored so the later animation-event callbacks reach the setter of the running skill.
            this.skillSetter = skillSetter;
            if (EOnSkillUsed != null)EOnSkillUsed();
            ESkillUsageLocked(false);
            // The trigger name is the skill's name value, so the animator needs a trigger of that
            // exact name.
            player.animator.SetTrigger(skillSetter.skill.skillName.value);
        }
    }

    public void OnSelfEffect()
    {
        skillSetter.OnSelfEffect();
    }

    public void OnSkillObjeCreate()
    {
        skillSetter.OnSkillObjeCreate();
    }

    public void OnRaiseEffectEvent()
    {
        skillSetter.OnEventRaised();
    }

    public void OnPlayerDie(GameObject source)
    {
        // Death ends the skill as if its animation had finished, so the lock is released.
        OnAnimationEnd();
    }
    public delegate void DOnSetEnablityWeapon(StringVariable partType, bool able);

    public event DOnSetEnablityWeapon EOnSetEnablityWeapon;
    public void EnableWeapon(StringVariable partType)
    {
        EOnSetEnablityWeapon(partType,true);
    }
    
    public void DisableWeapon(WeaponEnabler weaponEnabler)
    {
        EOnSetEnablityWeapon(weaponEnabler.partType,false);
        if (weaponEnabler.disableByTime)
        {
            StartCoroutine(WeaponDisableCoroutine(weaponEnabler.partType,weaponEnabler.enableAfterTime));
        }

    }

    private IEnumerator WeaponDisableCoroutine(StringVariable partType, float time)
    {
        yield return new WaitForSeconds(time);
        EnableWeapon(partType);
    }

    public void OnAnimationEnd()
    {
        locked = false;
        ESkillUsageUnlocked();
        player.SkillAnimationEnd();
    }
}
