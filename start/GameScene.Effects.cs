using TMPro;
using UnityEngine;

/// <summary>
/// Combat effects and floating texts: each player's pool of effect runners, its floating-text
/// pool with the runners that show the texts, the damage curve and defence the prefab holds, the
/// arena rule's reward for a kill, and an effect asset of each kind the match uses.
/// </summary>
public partial class GameScene
{
    public Damager hit;
    public Healer heal, poisonTick, killHeal;
    public Poisoner poison;
    public Stunner stun;
    public Prohibitor stunHold;
    public Immuniser shield;
    public Buff rage;
    public Remover cleanse;

    private void BuildEffects()
    {
        hit = Content.Asset<Damager>("Hit");
        hit.damage = 20f;
        hit.instantEffect = true;

        heal = Content.Asset<Healer>("Heal");
        heal.constantHealAmount = 30f;
        heal.instantEffect = true;

        // A poison is a parent effect: it lasts until its ticks, a sequence one second apart, are done.
        poisonTick = Content.Asset<Healer>("PoisonTick");
        poisonTick.constantHealAmount = -5f;
        poisonTick.effectAfterTime = 1f;
        poisonTick.instantEffect = true;
        poison = Content.Asset<Poisoner>("Poison");
        poison.poisonType = PoisonType.Poison;
        poison.parentEffect = true;
        poison.poisonDamage = Pack(poisonTick, poisonTick, poisonTick);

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

        rage = Content.Asset<Buff>("Rage");
        rage.attackRate = 0.5f;
        rage.effectTime = 3f;
        rage.removeEffetsAfterEffectTime = true;

        cleanse = Content.Asset<Remover>("Cleanse");
        cleanse.removeStun = true;
        cleanse.removeAttackUps = true;
        cleanse.removePoison = true;
        cleanse.instantEffect = true;

        // The arena rewards the killer with a heal.
        killHeal = Content.Asset<Healer>("KillHeal");
        killHeal.constantHealAmount = 10f;
        killHeal.instantEffect = true;
        ((GameRule_Arena)game.gameModes.Find(m => m.modeName.value == "Solo_Arena").gameRule).onKillEffect = Pack(killHeal);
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
