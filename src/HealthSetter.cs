/*
 * Owns a player's current and maximum health and applies every damage and heal that reaches it.
 * Damage calculators, the reflector, the health stealer, regen and EffectSetter all feed handlers
 * here. Each handler ends in SetHealth, which clamps health to between zero and maxHealth and
 * raises the health-changed event. A result of exactly zero marks the player dead and reports the
 * killer, and later damage is ignored until OnSpawned restores full health. Heals are scaled by
 * healRate, and some are blocked while heal prohibitors are active.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HealthSetter : MonoBehaviour {
    public FloatVariable      defaultMaxHealth;
    [ReadOnly]
    public float              maxHealth;
    [ReadOnly]
    public float              health;
    public FloatVariable      defaultHealRate;
    [ReadOnly]
    public float              healRate;
    [ReadOnly]
    public bool               damageImmune;
    /// <summary>
    /// While this list is nonempty, it blocks OnHealed unless the effect is unstoppable and it
    /// blocks OnConstantHealed; the percentage regen handlers do not check it.
    /// </summary>
    public List<EffectRunner> prohibitors;
    public IOUtils.Spawnable  spawnable;
    public EffectSetter       effectSetter;
    public TakenDamageCalculator damageCalculator;
    public HealthStealSetter  healthStealSetter;
    public DamageReflectorSetter reflectorSetter;
    public HealthRegenSetter  healthRegenSetter;
    public ParticleSystemTrigger particleSystemTrigger;

    public event DOnHealed EOnHealed;
    public event DOnHealthZeroed EOnHealthZeroed;
    public event DOnGotDamage EOnGotDamage;
    public event DOnHealthChanged EOnHealthChanged;
    public event DOnMaxHealthChanged EOnMaxHealthChanged;
    public event DOnHealProhibition EOnHealProhibition;
    public event DOnGotTrueDamage EOnGotTrueDamage;
    public delegate void DOnHealed(float healAmount);
    public delegate void DOnHealthZeroed(Player killer);
    public delegate void DOnGotDamage(float damage);
    public delegate void DOnGotTrueDamage(EffectRunner runner, float damage);
    public delegate void DOnHealthChanged(float currentHealth);
    public delegate void DOnMaxHealthChanged(float newMaxHealth);
    public delegate void DOnHealProhibition(bool value);
    
    /// <summary>
    /// Set when health reaches zero; the damage handlers return early while it is true.
    /// </summary>
    private bool playerDead;
    /// <summary>
    /// Scratch value for the heal being applied.
    /// </summary>
    private float heal ;

    /// <summary>
    /// Optional sources are wired only when assigned, but spawnable and effectSetter are required.
    /// OnSpawned runs last so health starts full before any event.
    /// </summary>
    protected void Awake() {
        prohibitors = new List<EffectRunner>();

        if(damageCalculator != null){
            damageCalculator.EOnPlayerGotDamage         += OnGotDamage;
            damageCalculator.EOnPlayerGotPercentDamage  += OnGotPercentDamage;
            damageCalculator.EOnPlayerGotTrueDamage     += OnGotTrueDamage;
        }    
        if(reflectorSetter != null){
            reflectorSetter.EOnPlayerGotDamage          += OnGotDamage;
        }
        if(healthStealSetter != null){
            healthStealSetter.EOnHealthStole            += OnConstantHealed;
        }
        if(healthRegenSetter != null){
            healthRegenSetter.EOnHealthRegen            += OnConstantHealed;
            healthRegenSetter.EOnPercentageRegen        += OnPercentageHealed;
            healthRegenSetter.EOnPercentageOfLostRegen  += OnPercentageOfLostHealed;
            healthRegenSetter.EOnPercentageOfRemainRegen+= OnPercentageOfRemainHealed;
        }

        spawnable.EOnSpawn          += OnSpawned;
        effectSetter.EOnDamageImmune+= OnDamageImmuneChanged;
        effectSetter.EOnTrueDamage  += OnGotDamage;
        effectSetter.EOnHealed      += OnHealed;
        effectSetter.EOnHealRateChanged += OnHealRateChanged;
        effectSetter.EOnBaseHealthChanged += OnBaseHealthChanged;
        effectSetter.EOnHealProhibitor += OnHealProhibitor;
        effectSetter.EOnRemoveHealProhibitor += OnRemoveHealProhibitor;

        OnSpawned(null);
    }

    /// <summary>
    /// Each apply raises the prohibition event with true; false is raised only when the last runner
    /// leaves the list.
    /// </summary>
    public void OnHealProhibitor(EffectRunner effectRunner, Prohibitor source, bool apply){
        if(apply){
            prohibitors.Add(effectRunner);
            EOnHealProhibition(true);
        }
        else{
            prohibitors.Remove(effectRunner);
            if(prohibitors.Count <= 0)
                EOnHealProhibition(false);
        }
    }

    public void OnRemoveHealProhibitor(EffectRunner effectRunner){
        // Walks from the end so that entries leaving the list during removal cause no skips.
        for(int i = prohibitors.Count - 1; i >= 0; --i){
            if(!prohibitors[i].effect.permanent){
                effectSetter.OnRemoveEffect(prohibitors[i]);
            }
        }
    }

    public virtual void OnGotDamage(EffectRunner effectRunner, float damage) {
        if(playerDead)
            return;
        
        EOnGotDamage(damage);
        SetHealth(-damage);

        // The equality test relies on SetHealth clamping to exactly 0, so overkill counts: health
        // 30 hit for 50 becomes 0 and the damaging runner's player is reported.
        if(health == 0)
            HealthZeroed(effectRunner.effectorPlayer);
    }

    public virtual void OnGotTrueDamage(EffectRunner runner, float damage){
        if(playerDead)
            return;

        EOnGotTrueDamage(runner, damage);
        SetHealth(-damage);

        if(health == 0)
            HealthZeroed(runner.effectorPlayer);
    }

    public virtual void OnGotDamage(Player damager, float damage) {
        if(playerDead)
            return;
        
        EOnGotDamage(damage);
        SetHealth(-damage);

        if(health == 0)
            HealthZeroed(damager);
    }

    /// <summary>
    /// The Healer's constant amount goes to SetHealth unchanged, so health drops only when that
    /// amount is negative.
    /// </summary>
    public void OnGotDamage(EffectRunner effectRunner, Healer source) {
        if(playerDead)
            return;
        
        SetHealth(source.constantHealAmount);
        if(health == 0)
            HealthZeroed(effectRunner.effectorPlayer);
    }

    public virtual void OnGotDamage(EffectRunner effectRunner, Damager source, float damage, bool critical){
        if(playerDead)
            return;

        SetHealth(-damage);
        
        if(health == 0)
            HealthZeroed(effectRunner.effectorPlayer);
    }

    /// <summary>
    /// The damage value is added as given, so it lowers health only when it arrives as a negative
    /// number.
    /// </summary>
    public void OnGotPercentDamage(EffectRunner effectRunner, Healer source, float damage){
        if(playerDead)
            return;
        
        SetHealth(damage);
        
        if(health == 0)
            HealthZeroed(effectRunner.effectorPlayer);
    }

    /// <summary>
    /// The player is marked dead before the event is raised, so damage triggered by listeners is
    /// ignored.
    /// </summary>
    protected virtual void HealthZeroed(Player damagerPlayer) {
        playerDead = true;
        EOnHealthZeroed(damagerPlayer);
    }

    public void OnHealed(EffectRunner effectRunner, Healer source, bool value) {
        // A removed heal has nothing to undo. Prohibitors block healing unless the effect is
        // unstoppable.
        if(!value || (prohibitors.Count > 0 && !effectRunner.effect.unstoppable))
            return;

        if(source.healType == HealType.constant){
            // The prohibitors were checked above, so an unstoppable constant heal lands.
            heal = source.constantHealAmount * healRate;
            EOnHealed(heal);
            SetHealth(heal);
        }
        else if(source.healType == HealType.percentage)
            OnPercentageHealed(source.percentageHealAmount);
        else if(source.healType == HealType.percentageOfLost)
            OnPercentageOfLostHealed(source.percentageHealAmount);
        else if(source.healType == HealType.percentageOfRemain)
            OnPercentageOfRemainHealed(source.percentageHealAmount);
    }

    public void OnConstantHealed(float healAmount){
        // Only constant regen and health steal check prohibitors here, so those are blocked.
        if(prohibitors.Count > 0)
            return;

        heal = healAmount * healRate;
        EOnHealed(heal);
        SetHealth(heal);
    }

    /// <summary>
    /// Heals a percent of maximum health: 0.1 with maxHealth 200 and healRate 1.5 heals 30.
    /// </summary>
    public void OnPercentageHealed(float percentage){
        heal = percentage * maxHealth * healRate;
        EOnHealed(heal);
        SetHealth(heal);
    }

    public void OnPercentageOfLostHealed(float percentage){
        // Heals a percent of missing health: 0.2 with max 200 and current 150 heals 10 at healRate
        // 1.
        heal = percentage * (maxHealth - health) * healRate;
        EOnHealed( heal);
        SetHealth(heal);
    }

    public void OnPercentageOfRemainHealed(float percentage){
        // Heals a percent of current health, so a player at 0 gains nothing.
        heal = percentage * health * healRate;
        EOnHealed( heal);
        SetHealth(heal);
    }

    /// <summary>
    /// Raises max and current health by the same amount without clamping, so 100/60 plus 20 gives
    /// 120/80; EventBasedEffectSetter takes its base health from the max-health event.
    /// </summary>
    public void OnBaseHealthChanged(EffectRunner effectRunner, BaseStat source, float amount){
        maxHealth += amount;
        health += amount;
        EOnMaxHealthChanged(maxHealth);
        EOnHealthChanged(health);
    }

    public void OnHealRateChanged(EffectRunner effectRunner, Buff source, float amount, bool apply){
        healRate += amount;
    }

    public void OnDamageImmuneChanged(EffectRunner effectRunner, bool damageImmune){
        this.damageImmune = damageImmune;
    }

    public void SetHealth(float amount) {
        // Adding first and clamping after means any overheal is lost, and a fall below zero stops
        // at exactly 0.
        health += amount;

        if(health > maxHealth)
            health = maxHealth;
        else if(health <= 0)
            health = 0;

        if(EOnHealthChanged != null)
            EOnHealthChanged(health);
    }

    /// <summary>
    /// playerDead is cleared only after listeners have seen the refilled health.
    /// </summary>
    public void OnSpawned(IOUtils.Spawnable spawnable) {
        prohibitors.Clear();

        maxHealth = defaultMaxHealth.value;
        health    = maxHealth;
        healRate  = defaultHealRate.value;

        if(EOnHealthChanged != null)
            EOnHealthChanged(health);
        if(EOnMaxHealthChanged != null)
            EOnMaxHealthChanged(maxHealth);

        playerDead = false;
    }

    /// <summary>
    /// Fraction of max health, which is 0 once the player is dead.
    /// </summary>
    public float GetHealthRate(){
        return health / maxHealth;
    }
}
