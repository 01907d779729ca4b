/*
 * Keeps lists of effects that fire on game events and applies their effect packs when those events
 * arrive. EffectSetter's event-based callback sorts each incoming effector into a kill,
 * health-threshold, take-damage or respawn list. Each one is wrapped in an EventBasedEffectorUser
 * that tracks its uses and cooldown. The kill, health and damage callbacks walk their list, skip
 * entries that are cooling or used up, fill a pooled EffectUser and hand it to an EffectSetter.
 * Update counts cooldowns down while the run flag is set, CheckDisableEffect clears that flag once
 * nothing is cooling, and a spawn empties every list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EventBasedEffectSetter : MonoBehaviour {
	public Player             player;
	public EffectSetter       setter;
	public EffectUserPooler   effectUserPooler;
	public TakenDamageCalculator takenDamageCalculator;
	public List<EventBasedEffectorUser> killEffects;
	public List<EventBasedEffectorUser> healthEffects;
	public List<EventBasedEffectorUser> onTakeDamageEffects;
	public List<EventBasedEffectorUser> onRespawnEffects;
	public HealthSetter healthSetter;
	
	/// <summary>
	/// Set during removal when the removed entry was cooling, so the run flag gets rechecked
	/// afterwards.
	/// </summary>
	private bool checkDisables;
	private bool foundOnRespawnEffect;
	/// <summary>
	/// True while at least one entry may be cooling; Update does nothing while it is false.
	/// </summary>
	private bool run;
	/// <summary>
	/// Scratch slot for the pooled EffectUser being set up; each use overwrites it.
	/// </summary>
	private EffectUser effectUser;
	private float    newHealthRate;
	/// <summary>
	/// Divisor for the health ratio, taken from HealthSetter's max-health event; a spawn resets it
	/// to 100.
	/// </summary>
	private float    baseHealth;

	/// <summary>
	/// The lists are recreated here, so inspector contents are discarded, and the referenced
	/// components must already be assigned or the subscriptions throw.
	/// </summary>
	private void Awake() {
		effectUserPooler = new EffectUserPooler();

		killEffects         = new List<EventBasedEffectorUser>();
		healthEffects       = new List<EventBasedEffectorUser>();
		onTakeDamageEffects = new List<EventBasedEffectorUser>();
		onRespawnEffects    = new List<EventBasedEffectorUser>();

		setter.EOnEventBasedEffect      += OnEventBasedEffect;
		player.EOnKillEnemy             += OnKillEnemy;
		healthSetter.EOnHealthChanged   += OnHealthChanged;
		healthSetter.EOnMaxHealthChanged+= OnBaseHealthChanged;
		player.EOnSpawn                 += OnPlayerSpawn;
		takenDamageCalculator.EOnPlayerGotDamage += OnTakeDamage;
	}
	
	public void OnEventBasedEffect(EffectRunner effectRunner, EventBasedEffector source, bool apply){
		if(apply){
			if(source.basedEventType == BasedEventType.OnKill){
				killEffects.Add(new EventBasedEffectorUser(source));
			}
			else if(source.basedEventType == BasedEventType.OnHealthLowThan){
				healthEffects.Add(new EventBasedEffectorUser(source));
			}
			else if(source.basedEventType == BasedEventType.OnTakeDamage){
				onTakeDamageEffects.Add(new EventBasedEffectorUser(source));
			}
			else if(source.basedEventType == BasedEventType.OnRespawn){
				// Respawn effects are applied once right away as well as stored; the removal
				// branches below cover only the kill, health and damage types, so a stored respawn
				// entry stays until a spawn clears the list.
				onRespawnEffects.Add(new EventBasedEffectorUser(source));

				effectUser = effectUserPooler.GetEffectUser();
				// The entry just added is last, so Count - 1 indexes it.
				effectUser.SetEffectUser(onRespawnEffects[onRespawnEffects.Count - 1].eventBasedEffector.effectOnEvent, null, player, null, null, null);
				setter.NewEffectPack(effectUser);
			}
		}
		else{
			// Only the first entry matching the effector is removed, so an effector applied twice
			// needs two removals.
			checkDisables = false;
			if(source.basedEventType == BasedEventType.OnKill){
				for(int i = 0; i < killEffects.Count; ++i){
					if(killEffects[i].eventBasedEffector == source){
						if(killEffects[i].onCooldown)
							checkDisables = true;
						killEffects.RemoveAt(i);
						break;
					}
				}
			}
			else if(source.basedEventType == BasedEventType.OnHealthLowThan){
				for(int i = 0; i < healthEffects.Count; ++i){
					if(healthEffects[i].eventBasedEffector == source){
						if(healthEffects[i].onCooldown)
							checkDisables = true;
						healthEffects.RemoveAt(i);
						break;
					}
				}
			}
			else if(source.basedEventType == BasedEventType.OnTakeDamage){
				for(int i = 0; i < onTakeDamageEffects.Count; ++i){
					if(onTakeDamageEffects[i].eventBasedEffector == source){
						if(onTakeDamageEffects[i].onCooldown)
							checkDisables = true;
						onTakeDamageEffects.RemoveAt(i);
						break;
					}
				}
			}
			
			// Removing a cooling entry may leave none cooling, so the run flag is rechecked.
			if(checkDisables)
				CheckDisableEffect();
		}	
	}

	private void Update(){
		// Each list is ticked separately, and an entry that reaches zero is pinned to exactly zero
		// and becomes ready again; a reuseCooldown of 3 at 60 frames per second clears after about
		// 180 frames.
		if(run){
			for(int i = 0; i < killEffects.Count; ++i){
				if(killEffects[i].onCooldown){
					killEffects[i].currentCooldown -= Time.deltaTime;
					if(killEffects[i].currentCooldown <= 0){
						killEffects[i].onCooldown = false;
						killEffects[i].currentCooldown = 0;
						CheckDisableEffect();
					}
				}
			}
			for(int i = 0; i < healthEffects.Count; ++i){
				if(healthEffects[i].onCooldown){
					healthEffects[i].currentCooldown -= Time.deltaTime;
					if(healthEffects[i].currentCooldown <= 0){
						healthEffects[i].onCooldown = false;
						healthEffects[i].currentCooldown = 0;
						CheckDisableEffect();
					}
				}
			}
			for(int i = 0; i < onTakeDamageEffects.Count; ++i){
				if(onTakeDamageEffects[i].onCooldown){
					onTakeDamageEffects[i].currentCooldown -= Time.deltaTime;
					if(onTakeDamageEffects[i].currentCooldown <= 0){
						onTakeDamageEffects[i].onCooldown = false;
						onTakeDamageEffects[i].currentCooldown = 0;
						CheckDisableEffect();
					}
				}
			}			
		}
	}

	/// <summary>
	/// Returns at the first entry still cooling, and stops the Update ticking only when all three
	/// lists have none.
	/// </summary>
	private void CheckDisableEffect(){
		for(int i = 0; i < killEffects.Count; ++i){
			if(killEffects[i].onCooldown)
				return;
		}
		for(int i = 0; i < healthEffects.Count; ++i){
			if(healthEffects[i].onCooldown)
				return;
		}
		for(int i = 0; i < onTakeDamageEffects.Count; ++i){
			if(onTakeDamageEffects[i].onCooldown)
				return;
		}
		run = false;
	}

	/// <summary>
	/// Every ready kill entry fires, not just the first; an entry with maxUseCount 2 fires on the
	/// first two kills and is skipped afterwards, because usedCount is never lowered for kill
	/// entries.
	/// </summary>
	public void OnKillEnemy(){
		for(int i = 0; i < killEffects.Count; ++i){
			if(killEffects[i].onCooldown || killEffects[i].maxUseCount <= killEffects[i].usedCount)
				continue;

			effectUser = effectUserPooler.GetEffectUser();
			effectUser.SetEffectUser(killEffects[i].eventBasedEffector.effectOnEvent, null, player, null, null, null);
			setter.NewEffectPack(effectUser);

			// A zero or negative reuseCooldown means no cooldown, so only the use count limits the
			// entry.
			if(killEffects[i].eventBasedEffector.reuseCooldown > 0){
				killEffects[i].currentCooldown = killEffects[i].eventBasedEffector.reuseCooldown;
				killEffects[i].onCooldown = true;
				run = true;
			}

			killEffects[i].usedCount++;
		}
	}

	/// <summary>
	/// Health entries act as a switch: usedCount 0 is off and above 0 is on. With baseHealth 200
	/// and new health 50 the ratio is 0.25, so an entry with extraInformation 0.3 turns on and
	/// applies its pack; once the ratio climbs above 0.3, the effect is removed and usedCount
	/// returns to 0.
	/// </summary>
	public void OnHealthChanged(float newHealth){
		newHealthRate = newHealth / baseHealth;
		for(int i = 0; i < healthEffects.Count; ++i){
			// maxUseCount is not consulted here; the usedCount == 0 test already allows only one
			// active application per entry.
			if(healthEffects[i].usedCount == 0 && healthEffects[i].eventBasedEffector.extraInformation > newHealthRate){
				// A cooling entry stays off until a later health change finds it ready.
				if(healthEffects[i].onCooldown)
					continue;

				effectUser = effectUserPooler.GetEffectUser();
				effectUser.SetEffectUser(healthEffects[i].eventBasedEffector.effectOnEvent, null, player, null, null, null);
				setter.NewEffectPack(effectUser);

				if(healthEffects[i].eventBasedEffector.reuseCooldown > 0){
					healthEffects[i].currentCooldown = healthEffects[i].eventBasedEffector.reuseCooldown;
					healthEffects[i].onCooldown = true;
					run = true;
				}

				healthEffects[i].usedCount++;
			}
			else if(healthEffects[i].usedCount > 0 && healthEffects[i].eventBasedEffector.extraInformation < newHealthRate){
				setter.OnRemoveEffect(healthEffects[i].eventBasedEffector.effectOnEvent);
				healthEffects[i].usedCount--;
			}
		}
	}

	/// <summary>
	/// Self-targeted entries go to this player's EffectSetter. Other-targeted ones go to the
	/// EffectSetter of the player behind the damaging runner, still passing this player as the
	/// effect's player argument.
	/// </summary>
	public void OnTakeDamage(EffectRunner effectRunner, Damager source, float damage, bool critical){
		for(int i = 0; i < onTakeDamageEffects.Count; ++i){
			if(onTakeDamageEffects[i].onCooldown || onTakeDamageEffects[i].maxUseCount <= onTakeDamageEffects[i].usedCount)
				continue;
			
			effectUser = effectUserPooler.GetEffectUser();
			if(onTakeDamageEffects[i].eventBasedEffector.effectTarget == EffectTarget.Self){
				effectUser.SetEffectUser(onTakeDamageEffects[i].eventBasedEffector.effectOnEvent, null, player, null, null, null);
				setter.NewEffectPack(effectUser);
			}
			else if(onTakeDamageEffects[i].eventBasedEffector.effectTarget == EffectTarget.Other){
				effectUser.SetEffectUser(onTakeDamageEffects[i].eventBasedEffector.effectOnEvent, null, player, null, null, null);
				effectRunner.effectorPlayer.effectSetter.NewEffectPack(effectUser);
			}

			if(onTakeDamageEffects[i].eventBasedEffector.reuseCooldown > 0){
				onTakeDamageEffects[i].currentCooldown = onTakeDamageEffects[i].eventBasedEffector.reuseCooldown;
				onTakeDamageEffects[i].onCooldown = true;
				run = true;
			}

			onTakeDamageEffects[i].usedCount++;
		}		
	}

	public void OnBaseHealthChanged(float newBaseHealth){
		baseHealth = newBaseHealth;
	}

	/// <summary>
	/// The lists are cleared in place; entries return only through later apply callbacks.
	/// </summary>
	public void OnPlayerSpawn(IOUtils.Spawnable spawnable){
		if(killEffects != null && killEffects.Count > 0)
			killEffects.Clear();
		if(healthEffects != null && healthEffects.Count > 0)
			healthEffects.Clear();
		if(onTakeDamageEffects != null && onTakeDamageEffects.Count > 0)
			onTakeDamageEffects.Clear();

		if(onRespawnEffects != null && onRespawnEffects.Count > 0)
			onRespawnEffects.Clear();

		// This value holds until the next max-health event replaces it.
		baseHealth = 100;
		run = false;
	}

	/// <summary>
	/// Waits one second, then applies every stored respawn effect in list order.
	/// </summary>
	IEnumerator ApplyOnRespawnEffects(){
		yield return new WaitForSeconds(1);

		for(int i = 0; i < onRespawnEffects.Count; ++i){
			effectUser = effectUserPooler.GetEffectUser();
			
			effectUser.SetEffectUser(onRespawnEffects[i].eventBasedEffector.effectOnEvent, null, player, null, null, null);
			setter.NewEffectPack(effectUser);
		}
	 }
}

/// <summary>
/// Holds the state for one application of an effector; maxUseCount is an int copied at creation, so
/// later changes on the effector don't reach this entry.
/// </summary>
[System.Serializable]
public class EventBasedEffectorUser{
	public EventBasedEffector eventBasedEffector;
	public float currentCooldown;
	public int   maxUseCount;
	public bool  onCooldown;
	public int   usedCount;

	public EventBasedEffectorUser(EventBasedEffector eventBasedEffector){
		this.eventBasedEffector = eventBasedEffector;
		maxUseCount             = eventBasedEffector.maxUseCount;
		currentCooldown         = 0;
		onCooldown              = false;
		usedCount               = 0;
	}
}
