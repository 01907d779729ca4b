/*
 * Binds one Skill to one Player and runs it. SetSkill wires the setter to the player's effect,
 * attack-ability and spawn events, collects the player's weapons that match the skill and, when
 * the skill has a rangePrefab, spawns a range trigger. UseSkill raises EOnSkillActivated, which
 * SetSkill routes to the player's SkillController, when the skill is off cooldown and attacking is
 * allowed; the usage handlers then start the cooldown according to the skill's usage type, and
 * Update counts it down. The range trigger keeps lists of enemy players and buildings in range and
 * forwards enter and leave events. Because SetSkill subscribes with += and appends to
 * skillWeapons, RemoveOldSkillProperties has to run before SetSkill is called for another skill.
 */
using IOUtils;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class SkillSetter : MonoBehaviour
{
    /// <summary>
    /// Pool of skill objects; SetSkill hands it the skill and player, and SetSkillEffector
    /// subscribes to its inactive objects.
    /// </summary>
    public SkillObjePooler pooler;

    [ReadOnly] public Player player;
    [ReadOnly] public Weapon weapon;
    [ReadOnly] public Skill skill;
    [ReadOnly] public Animator skillObjeAnimator;
    [ReadOnly] public List<Weapon> skillWeapons;
    [ReadOnly] public GameObject rangeObje;
    /// <summary>
    /// Set by a usage handler and cleared by Update once timer reaches skillCooldownTime, by
    /// OnRemoveAllCooldowns or by a respawn; while true, UseSkill refuses.
    /// </summary>
    [ReadOnly] public bool onCooldown;
    [ReadOnly] public ColliderChecker rangeChecker;

    [ReadOnly] public List<Player> enemiesInRange;
    [ReadOnly] public List<TargetBuild> enemyBuildsInRange;

    /// <summary>
    /// Follows the player's AttackAbilitySetter events; while false, UseSkill also refuses.
    /// </summary>
    [ReadOnly] public bool canUseSkill;

    [Header("Cooldown")]
    public FloatVariable defaultCooldown;
    public FloatVariable maxCooldown;
    /// <summary>
    /// Accumulated fraction of skill.cooldown added on top of it, starting at
    /// defaultCooldown.value.
    /// </summary>
    [ReadOnly] public float cooldownAmount;
    /// <summary>
    /// Cooldown length in seconds that Update compares timer against.
    /// </summary>
    [ReadOnly] public float skillCooldownTime;

    /// <summary>
    /// Each call adds to cooldownAmount, then rebuilds skillCooldownTime from the base cooldown.
    /// Below maxCooldown.value the extra time is cooldownAmount * skill.cooldown; from it upward
    /// it is capped at maxCooldown.value * skill.cooldown. With cooldown 10 and max 0.5: amount 0.2
    /// gives 12, amount 0.6 gives 15.
    /// </summary>
    public void OnCooldownChanged(EffectRunner effectRunner, BaseStat source, float cooldownValue)
    {
        cooldownAmount += cooldownValue;
        if (cooldownAmount < maxCooldown.value)
        {
            skillCooldownTime = skill.cooldown + (cooldownAmount * skill.cooldown);
        }
        else
        {
            skillCooldownTime = skill.cooldown + (maxCooldown.value * skill.cooldown);
        }
    }

    public delegate void DOnRemoveCooldowns();
    public event DOnRemoveCooldowns EOnRemoveAllCooldowns;
    public void OnRemoveAllCooldowns(EffectRunner effectRunner)
    {
        // EOnRemoveAllCooldowns fires only when a cooldown was actually running.
        if (onCooldown)
        {
            onCooldown = false;
            EOnRemoveAllCooldowns?.Invoke();
        }
    }

    public void SetSkill(Skill skill, Player player)
    {
        this.skill = skill;
        this.player = player;

        player.effectSetter.EOnCooldownChanged += OnCooldownChanged;
        player.effectSetter.EOnRemoveAllCooldowns += OnRemoveAllCooldowns;

        // skillCooldownTime starts at the bare skill.cooldown; cooldownAmount only changes it once
        // OnCooldownChanged recomputes it.
        skillCooldownTime = skill.cooldown;
        cooldownAmount = defaultCooldown.value;

        pooler.Set(skill,player);

        SkillController skillController = player.skillController;

        AttackAbilitySetter attackSetter = player.GetComponent<AttackAbilitySetter>();
        attackSetter.EOnEnableToAttack += CanUseSkill;
        attackSetter.EOnUnableToAttack += CanNotUseSkill;

        // UseSkill invokes this event without a null check, so this subscriber must be in place
        // before UseSkill is called.
        EOnSkillActivated += skillController.RunSkill;
        canUseSkill = true;
        onCooldown = false;

        // Collects every player weapon whose weaponPartType equals, by value, any entry of
        // skill.activateWeapon; a weapon matching two entries is added twice.
        for (int i = 0; i < skill.activateWeapon.Count; i++)
        {
            for (int j = 0; j < player.weapons.Count; j++)
            {
                if (StringVariable.EqualsByValue(skill.activateWeapon[i], player.weapons[j].weaponPartType)) 
                {
                    skillWeapons.Add(player.weapons[j]);
                }
            }
        }

        player.EOnSpawn += OnPlayerRespawn;

        // Skills without a rangePrefab get no range trigger, so no range events are raised for
        // them.
        if(skill.rangePrefab != null)
        {
            rangeObje = Instantiate(skill.rangePrefab, transform);
            rangeChecker = rangeObje.GetComponent<ColliderChecker>();
            rangeChecker.EOnTriggerEnter += NewEnemyInRange;
            rangeChecker.EOnTriggerExit += EnemyLeftRange;
        }

        SetSkillEffector();
    }

    public void RemoveOldSkillProperties()
    {
        // SetSkill subscribes these again for the next skill.
        player.effectSetter.EOnCooldownChanged -= OnCooldownChanged;
        player.effectSetter.EOnRemoveAllCooldowns -= OnRemoveAllCooldowns;
        AttackAbilitySetter attackSetter = player.GetComponent<AttackAbilitySetter>();
        attackSetter.EOnEnableToAttack -= CanUseSkill;
        attackSetter.EOnUnableToAttack -= CanNotUseSkill;
        EOnSkillActivated -= player.skillController.RunSkill;
        player.EOnSpawn -= OnPlayerRespawn;
        if(rangeChecker != null)
        {
            rangeChecker.EOnTriggerEnter -= NewEnemyInRange;
            rangeChecker.EOnTriggerExit -= EnemyLeftRange;
        }
        Destroy(rangeObje);
        // Cleared so the next SetSkill builds the weapon list from scratch.
        skillWeapons.Clear();
    }

    public void SetSkillEffector()
    {
        // Only HitEnemyWithCurrentSkill wires anything: each pooled object in deactiveSkillObjects
        // at this moment reports its death to SkillEffectConditionOccured.
        if(skill.skillEffectPack != null)
        {
            switch (skill.skillEffectPack.condition)
            {
                case SkillEffectCondition.None:
                    break;
                case SkillEffectCondition.HitEnemyWithCurrentSkill:
                    for (int i = 0; i < pooler.deactiveSkillObjects.Count; i++)
                    {
                        pooler.deactiveSkillObjects[i].EOnSkillObjeDie += SkillEffectConditionOccured;
                    }
                    
                    break;
                case SkillEffectCondition.KillEnemy:
                    break;
                default:
                    break;
            }
        }
    }

    public void SkillEffectConditionOccured(SkillObjeController source)
    {
        // Ignores which object died and raises the skill's effect pack.
        EOnSkillEffectorRaised.Invoke(skill.skillEffectPack);
    }

    public delegate void DOnSkillEffectorRaised(SkillEffectPack pack);
    public event DOnSkillEffectorRaised EOnSkillEffectorRaised;
    public delegate void DOnEnemyInSkillRange(Skill skill,Player player);
    public event DOnEnemyInSkillRange EOnEnemyInSkillRange;
    public delegate void DOnEnemyLeftSkillRange(Skill skill,Player player);
    public event DOnEnemyLeftSkillRange EOnEnemyLeftSkillRange;
    public delegate void DOnEnemyBuildInRange(Skill skill,TargetBuild build);
    public event DOnEnemyBuildInRange EOnEnemyBuildInRange;
    public delegate void DOnEnemyBuildLeftRange(Skill skill,TargetBuild build);
    public event DOnEnemyBuildLeftRange EOnEnemyBuildLeftRange;

    /// <summary>
    /// Scratch fields reused by the range handlers; they hold only the last object looked up.
    /// </summary>
    Player otherPlayer;
    TargetBuild targetBuild;

    /// <summary>
    /// Only players and TargetBuilds of another team count. A repeated enter for a target already
    /// listed returns before subscribing to its death or raising the event, so each target is
    /// listed, subscribed and announced once while it is in range.
    /// </summary>
    public void NewEnemyInRange(GameObject obje, string tag)
    {
        if(tag == "Player")
        {
            otherPlayer = obje.GetComponent<Player>();

            if(player.teamNo != otherPlayer.teamNo)
            {
                if (enemiesInRange.Contains(otherPlayer)) return;

                enemiesInRange.Add(otherPlayer);
                otherPlayer.EOnDie += OnObjeDie;

                EOnEnemyInSkillRange?.Invoke(skill, otherPlayer);
            }
        }
        else if(tag == "TargetBuild")
        {
            targetBuild = obje.GetComponent<TargetBuild>();

            if(targetBuild.teamNo != player.teamNo)
            {
                if (enemyBuildsInRange.Contains(targetBuild)) return;
                enemyBuildsInRange.Add(targetBuild);
                targetBuild.EOnDie += OnObjeDie;

                EOnEnemyBuildInRange?.Invoke(skill,targetBuild);
            }
        }
    }

    /// <summary>
    /// Runs for any player or TargetBuild that leaves, listed or not; Remove does nothing for one
    /// that isn't in the list, and the leave event is still raised.
    /// </summary>
    public void EnemyLeftRange(GameObject obje, string tag)
    {
        if (tag == "Player")
        {
            otherPlayer = obje.GetComponent<Player>();

            enemiesInRange.Remove(otherPlayer);
            otherPlayer.EOnDie -= OnObjeDie;

            EOnEnemyLeftSkillRange?.Invoke(skill, otherPlayer);
        }
        else if(tag == "TargetBuild")
        {
            targetBuild = obje.GetComponent<TargetBuild>();
            enemyBuildsInRange.Remove(targetBuild);
            targetBuild.EOnDie -= OnObjeDie;

            EOnEnemyBuildLeftRange?.Invoke(skill, targetBuild);
        }
    }

    public void OnObjeDie(GameObject source)
    {
        // A death counts as leaving range; the dead object's tag picks the player or building
        // branch, which also unsubscribes from its EOnDie.
        EnemyLeftRange(source, source.tag);
    }

    public delegate void DOnSkillActivated(SkillSetter setter);
    public event DOnSkillActivated EOnSkillActivated;
    /// <summary>
    /// Returns true only when off cooldown and allowed to attack; starting the cooldown is left to
    /// the usage handlers.
    /// </summary>
    public bool UseSkill()
    {
        if (!onCooldown && canUseSkill) 
        {
            EOnSkillActivated(this);
            return true;
        }
        return false;
    }

    public void CanUseSkill()
    {
        canUseSkill = true;
    }

    public void CanNotUseSkill(bool createText)
    {
        // createText is not used here.
        canUseSkill = false;
    }

    public void OnSelfEffect()
    {
        // SelfUsage skills apply the effect and start the cooldown here; the two combined usage
        // types only apply the effect and leave the cooldown to OnSkillObjeCreate or
        // OnEventRaised.
        if (skill.usageType == SkillUsageType.SelfUsage)
        {
            SelfEffect();
            onCooldown = true;
            timer = 0;
        }
        else if(skill.usageType == SkillUsageType.BothCreateObjeAndSelf ||
            skill.usageType == SkillUsageType.BothEventRaiserAndSelf)
        {
            SelfEffect();
        }
    }

    public void OnSkillObjeCreate()
    {
        // Only the object-creating usage types spawn a pooled object and start the cooldown, but
        // the matching weapons are armed for every usage type.
        if(skill.usageType == SkillUsageType.CreateObjeInTarget ||
            skill.usageType == SkillUsageType.BothCreateObjeAndSelf)
        {
            onCooldown = true;
            timer = 0;
            pooler.ActivateSkillObject();            
        }

        for (int i = 0; i < skillWeapons.Count; i++)
        {
            skillWeapons[i].OnActivate();
        }
    }

    public void OnEventRaised()
    {
        // Starts the cooldown for any usage type, then raises whichever of the skill's two events
        // is set.
        onCooldown = true;
        timer = 0;

        if(skill.gameEvent != null)
        {
            skill.gameEvent.Raise();
        }

        if (skill.effectEvent != null)
        {
            skill.effectEvent.Raise(skill.eventPack);
        }
    }

    public void SelfEffect()
    {
        // The EffectUser carries only the skill's effect pack and the player.
        EffectUser effectUser = new EffectUser(skill.effectPack, null, player, null, null, null);
        player.GetComponent<EffectSetter>().NewEffectPack(effectUser);
    }

    public void OnSkillDeactivated()
    {
        for (int i = 0; i < skillWeapons.Count; i++)
        {
            skillWeapons[i].OnDeactivate();
        }
    }

    float timer;
    private void Update()
    {
        if (onCooldown)
        {
            timer += Time.deltaTime;
            // With skillCooldownTime 12, onCooldown clears on the first frame at which the summed
            // deltaTime reaches 12 s; timer keeps its value until the next cooldown resets it to
            // 0.
            if (timer >= skillCooldownTime)
            {
                onCooldown = false;
            }
        }
    }

    /// <summary>
    /// Respawn drops any running cooldown and restores the default cooldown amount and time.
    /// </summary>
    public void OnPlayerRespawn(Spawnable spawnable)
    {
        onCooldown = false;
        cooldownAmount = defaultCooldown.value;
        skillCooldownTime = skill.cooldown;
        timer = 0;
        canUseSkill = true;
        // Only enemy players are cleared; enemyBuildsInRange keeps its entries.
        enemiesInRange.Clear();
    }
}
