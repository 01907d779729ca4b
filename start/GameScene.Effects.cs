using TMPro;
using UnityEngine;

/// <summary>
/// Combat effects and floating texts: each player's pool of effect runners, its floating-text
/// pool with the runners that show the texts, the damage curve and defence the prefab holds, the
/// arena rule's reward for a kill, the shield item's effects, and an effect asset of each kind the
/// match uses, that the skills, items and wearables hand out.
/// </summary>
public partial class GameScene
{
    public Damager hit;
    public Healer heal, poisonTick, killHeal, tideHeal;
    public Poisoner poison, bleeding;
    public Stunner stun;
    public Prohibitor stunHold, bind, hush;
    public Immuniser shield;
    public Buff rage, haste;
    public Remover cleanse;
    public Tosser push;
    public EventBasedEffector tide;
    public HealthBasedEffector execute;
    public ChanceBasedEffector venom;
    public TypeBasedEffector hunt;

    private void BuildEffects()
    {
        hit = Content.Asset<Damager>("Hit");
        hit.damage = 20f;
        hit.instantEffect = true;

        heal = Content.Asset<Healer>("Heal");
        heal.constantHealAmount = 30f;
        heal.instantEffect = true;

        // A poison's tick: five damage a second after the one before.
        poisonTick = Content.Asset<Healer>("PoisonTick");
        poisonTick.constantHealAmount = -5f;
        poisonTick.effectAfterTime = 1f;
        poisonTick.instantEffect = true;
        poison = Poison("Poison", PoisonType.Poison);
        bleeding = Poison("Bleeding", PoisonType.Bleeding);

        // A stun is a parent effect too: it holds the player's moves and attacks for a second.
        stunHold = Content.Asset<Prohibitor>("StunHold");
        stunHold.moveProhibitor = true;
        stunHold.attackProhibitor = true;
        stunHold.effectTime = 1f;
        stunHold.removeEffetsAfterEffectTime = true;
        stun = Content.Asset<Stunner>("Stun");
        stun.parentEffect = true;
        stun.effectPack = Pack(stunHold);

        shield = Content.Asset<Immuniser>("Shield");
        shield.damageImmune = true;
        shield.stunImmune = true;
        shield.effectTime = 2f;
        shield.removeEffetsAfterEffectTime = true;

        rage = Timed(Content.Asset<Buff>("Rage"), 3f);
        rage.attackRate = 0.5f;
        haste = Timed(Content.Asset<Buff>("Haste"), 3f);
        haste.speedRate = 0.5f;

        // Holds of their own: a bind stops the moves, a hush the skills.
        bind = Timed(Content.Asset<Prohibitor>("Bind"), 2f);
        bind.moveProhibitor = true;
        hush = Timed(Content.Asset<Prohibitor>("Hush"), 2f);
        hush.attackProhibitor = true;

        // A cleanse lifts every rate's ups and downs, the holds and the poisons, all but the
        // permanent ones; the shield item cleanses, then shields.
        cleanse = Content.Asset<Remover>("Cleanse");
        cleanse.removeSpeedUps = cleanse.removeSpeedDowns = cleanse.removeDefenseUps = cleanse.removeDefenseDowns = true;
        cleanse.removeAttackUps = cleanse.removeAttackDowns = cleanse.removeHealUps = cleanse.removeHealDowns = true;
        cleanse.removeStun = cleanse.removeSilence = cleanse.removeMoveProhibitor = cleanse.removeHealProhibitor = true;
        cleanse.removePoison = cleanse.removeBleeding = cleanse.removeBurning = cleanse.removeFreezing = true;
        cleanse.instantEffect = true;
        content.shieldItem.effects.AddRange(new Effect[] { cleanse, shield });

        // A push throws the struck body away from the blow for a third of a second.
        push = Content.Asset<Tosser>("Push");
        push.tossingVector = TossType.OppositeToCenter;
        push.ender = TossEnder.ByTime;
        push.time = 0.3f;
        push.force = 10f;
        push.instantEffect = true;

        // For five seconds each hit taken heals 5, at most five times.
        tideHeal = Content.Asset<Healer>("TideHeal");
        tideHeal.constantHealAmount = 5f;
        tideHeal.instantEffect = true;
        tide = Timed(Content.Asset<EventBasedEffector>("Tide"), 5f);
        tide.basedEventType = BasedEventType.OnTakeDamage;
        tide.effectTarget = EffectTarget.Self;
        tide.maxUseCount = 5;
        tide.effectOnEvent = Pack(tideHeal);

        // For five seconds: double damage on enemies below half health; half of the hits poison;
        // half as much damage again on every player of the race.
        execute = Timed(Content.Asset<HealthBasedEffector>("Execute"), 5f);
        execute.compareCondition = CompareCondition.Lower;
        execute.compareAmount = 0.5f;
        execute.givenDamage = 1f;
        venom = Timed(Content.Asset<ChanceBasedEffector>("Venom"), 5f);
        venom.rate = 0.5f;
        venom.effectOnRate = Pack(poison);
        hunt = Timed(Content.Asset<TypeBasedEffector>("Hunt"), 5f);
        hunt.typeName = playerRace;
        hunt.givenDamage = 0.5f;

        // The arena rewards the killer with a heal.
        killHeal = Content.Asset<Healer>("KillHeal");
        killHeal.constantHealAmount = 10f;
        killHeal.instantEffect = true;
        ((GameRule_Arena)game.gameModes.Find(m => m.modeName.value == "Solo_Arena").gameRule).onKillEffect = Pack(killHeal);
    }

    /// <summary>A poison of the type: a parent effect that lasts until its ticks, a sequence one second apart, are done.</summary>
    private Poisoner Poison(string name, PoisonType type)
    {
        Poisoner poisoner = Content.Asset<Poisoner>(name);
        poisoner.poisonType = type;
        poisoner.parentEffect = true;
        poisoner.poisonDamage = Pack(poisonTick, poisonTick, poisonTick);
        return poisoner;
    }

    /// <summary>An effect that is undone after its time.</summary>
    private static T Timed<T>(T effect, float time) where T : Effect
    {
        effect.effectTime = time;
        effect.removeEffetsAfterEffectTime = true;
        return effect;
    }

    /// <summary>
    /// What the player prefab holds for effects: an entry for each poison type, and the floating
    /// texts with their pool and runners.
    /// </summary>
    private void PlayerEffects(GameObject prefab)
    {
        foreach (PoisonType type in new[] { PoisonType.Poison, PoisonType.Bleeding, PoisonType.Burning, PoisonType.Freezing })
        {
            prefab.GetComponent<EffectSetter>().poisonImmunes.Add(new PoisonEtc { poisonType = type });
        }

        GameObject texts = Child(prefab, "FloatingTexts");
        texts.AddComponent<TextPooler>();
        TextCreator creator = texts.AddComponent<TextCreator>();
        creator.textNormalSize = Number(4f);
        creator.textBigSize = Number(6f);
        creator.damageColor = Color.white;
        creator.criticalHitColor = Color.red;
        creator.healColor = Color.green;
        creator.dodgedColor = Color.gray;
        creator.dieColor = Color.gray;
        creator.poison = Color.green;
        creator.buffColor = Color.yellow;
        creator.debuffColor = Color.red;
        creator.prohibitionColor = Content.Asset<ColorVariable>("ProhibitionColor");
        creator.removerColorPositive = Content.Asset<ColorVariable>("RemoverPositiveColor");
        creator.removerColorNegative = Content.Asset<ColorVariable>("RemoverNegativeColor");
        TextRunnerController controller = texts.AddComponent<TextRunnerController>();
        controller.spawnDelayBetweenTexts = Number(0.2f);
        for (int i = 0; i < 4; i++)
        {
            GameObject text = Child(texts, "FloatingText");
            TextRunner runner = text.AddComponent<TextRunner>();
            runner.textMesh = text.AddComponent<TextMeshPro>();
            text.AddComponent<MeshRenderer>();
            text.AddComponent<TextMeshSortingOrderSetter>().layerToPushTo = "Texts";
            runner.moveSpeed = 1f;
            runner.lifeTime = 1f;
            text.SetActive(false);
            controller.pasiveRunners.Add(runner);
        }
    }
}
