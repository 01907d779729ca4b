/*
 * Checks the effect system end to end in a Solo_Arena match: damage, criticals, dodge, poison,
 * stun, buffs, heals, reflection, penetration, regeneration and the runners that carry each
 * effect. Match starts the play with optional commands ahead of the mode load, holds the bots and
 * lets 3 s pass. Hit wraps an effect in a pack and lands it from a source through an effect user,
 * while NewEffect applies it straight to the holder. After short waits the tests read health,
 * rates, setter lists and the floating texts of the shown scene, with worked numbers built on a
 * damager's 20 and a defence of 10.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;
using Object = UnityEngine.Object;

public class EffectTests
{
    private static Session Match(Play play, params string[] before)
    {
        // The extra commands go to Start, ahead of the mode load below, so an item or title they
        // get is in place when the match begins.
        play.Start(before);
        foreach (string command in new[] { "wait 1", "type AdminConsole LoadMode_Solo_Arena", "click HelperOk" })
        {
            play.session.Execute(command);
        }
        play.HoldBots();
        play.session.Execute("wait 3");
        return play.session;
    }

    private static Player Bot()
    {
        // The first AI-driven player in the order FindObjectsOfType gives; tests needing two bots
        // take them as an array instead.
        return Object.FindObjectsOfType<Player>().First(p => p.controller is AIController);
    }

    /// <summary>Lands an effect pack from source on target, as a skill object's effector does.</summary>
    private static void Hit(Player target, Player source, Effect effect)
    {
        Hit(target, source, GameScene.Pack(effect));
    }

    private static void Hit(Player target, Player source, EffectPack pack)
    {
        // A fresh pooler supplies the effect user each time; only the pack and source are set on
        // it, and the target's setter takes it as a new pack.
        target.effectSetter.NewEffectPack(new EffectUserPooler().GetEffectUser().SetEffectUser(pack, null, source, null, null, null));
    }

    private static T Timed<T>(T effect, float time) where T : Effect
    {
        // The effect ends after time seconds; the asset itself is changed and returned, so every
        // reference to it sees the new time.
        effect.effectTime = time;
        effect.removeEffetsAfterEffectTime = true;
        return effect;
    }

    /// <summary>A lasting change to the player's own base stats.</summary>
    private static void Gain(Player player, Action<BaseStat> set)
    {
        // Applied with the player as its own source; the checks below show such gains add up, so a
        // criticalChance of -1 followed by 2 leaves a sure critical.
        BaseStat stat = Content.Asset<BaseStat>("Gain");
        stat.permanent = true;
        set(stat);
        player.effectSetter.NewEffect(stat, player, null);
    }

    private static string[] FloatingTexts(Session session)
    {
        // Only lines of the shown scene starting with the floating-text prefix are kept, prefix
        // included.
        return session.Show().Split('\n').Where(line => line.StartsWith("text FloatingText: ")).ToArray();
    }

    [Fact]
    public void HitsLowerHealthAndDeathAtZeroReachesTheRule()
    {
        using (Play play = new Play())
        {
            Session session = Match(play);
            Player human = Play.Human(), bot = Bot();
            Hit(human, bot, session.scene.hit);
            session.Execute("wait 0.1");
            Assert.InRange(human.healthSetter.health, 85f, 90f); // 10, or 15 on a critical hit

            // Ten hits of at least 10 each take all of the bot's 100, and health stops at 0 rather
            // than going below.
            for (int i = 0; i < 10; i++)
            {
                Hit(bot, human, session.scene.hit);
            }
            session.Execute("wait 0.1");
            Assert.Equal(0f, bot.healthSetter.health);
            Assert.False(bot.playerObje.gameObject.activeSelf);
            // The arena rule counts the death, leaving 15 players.
            Assert.Equal(15, ((GameRule_Arena)session.scene.game.gameModes[0].gameRule).remainPlayer);
            Assert.True(human.healthSetter.health > 100f); // the kill's heal and the level it brought
            Assert.DoesNotContain("Exception", play.output.ToString());
        }
    }

    [Fact]
    public void AHitsNumberRisesAsAFloatingTextAndGoesBackToThePool()
    {
        using (Play play = new Play())
        {
            Session session = Match(play);
            Player human = Play.Human();
            Hit(human, Bot(), session.scene.hit);
            session.Execute("wait 0.1");

            // The loss is formatted by float's ToString, as the floating text shows it, plain or
            // as a critical.
            string lost = (100f - human.healthSetter.health).ToString();
            Assert.Contains(FloatingTexts(session), line => line == "text FloatingText: " + lost || line == "text FloatingText: Critical " + lost + "!");
            TextRunner runner = human.GetComponentsInChildren<TextRunner>().Single();
            float y = runner.transform.position.y;
            session.Execute("wait 0.5");
            // In 0.5 s the text must rise more than 0.4 units; after 1 s more it has left the
            // scene and its runner is back among the pool's available texts, none in use.
            Assert.True(runner.transform.position.y > y + 0.4f);
            session.Execute("wait 1");
            Assert.Empty(FloatingTexts(session));
            TextPooler pool = human.GetComponentInChildren<TextPooler>();
            Assert.Single(pool.avaibleTexts);
            Assert.Empty(pool.unableTexts);
        }
    }

    [Fact]
    public void DefenceCriticalAndDodgeShapeTheDamage()
    {
        using (Play play = new Play())
        {
            Session session = Match(play);
            Player human = Play.Human(), bot = Bot();
            // A criticalChance of -1 rules crits out, so the first two hits are exact.
            Gain(bot, s => s.criticalChance = -1f);
            session.Execute("wait 0.1");

            // Attack equal to defence: half the damager's 20.
            Hit(human, bot, session.scene.hit);
            session.Execute("wait 0.1");
            Assert.Equal(90f, human.healthSetter.health);

            // Attack 40 over defence 10 passes the threshold of 2: 20 * (4 - 20/40) / 2.
            Gain(bot, s => s.baseAttack = 30f);
            session.Execute("wait 0.1");
            Hit(human, bot, session.scene.hit);
            session.Execute("wait 0.1");
            // 20 * 3.5 / 2 = 35 is taken from 90.
            Assert.Equal(55f, human.healthSetter.health);

            // A sure critical multiplies by 1.5.
            Gain(bot, s => s.criticalChance = 2f);
            session.Execute("wait 0.1");
            Hit(human, bot, session.scene.hit);
            session.Execute("wait 0.5");
            // The gains add: -1 + 2 gives a chance of 1; 35 * 1.5 = 52.5 taken from 55 leaves 2.5,
            // and the text shows the 52.5.
            Assert.Equal(2.5f, human.healthSetter.health);
            Assert.Contains("text FloatingText: Critical 52.5!", FloatingTexts(session));

            // A sure dodge lets nothing through.
            Gain(human, s => s.dodgeChance = 1f);
            session.Execute("wait 0.1");
            Hit(human, bot, session.scene.hit);
            session.Execute("wait 0.1");
            Assert.Equal(2.5f, human.healthSetter.health);
        }
    }

    [Fact]
    public void PoisonTicksThenEndsAndTheSamePlayersPoisonDoesNotStack()
    {
        using (Play play = new Play())
        {
            Session session = Match(play);
            Player human = Play.Human(), bot = Bot();
            // Both poisons come from the same bot, so only one enters the setter's list.
            Hit(human, bot, session.scene.poison);
            Hit(human, bot, session.scene.poison);
            session.Execute("wait 0.1");
            Assert.Contains("text FloatingText: Poisoned!", FloatingTexts(session));
            Assert.Single(human.GetComponent<PoisonSetter>().poisons);

            session.Execute("wait 1");
            // Each tick takes 5: 95 after the first second, 85 by 4 s, three ticks in all; then
            // the list and runners are empty and 2 s more take nothing.
            Assert.Equal(95f, human.healthSetter.health);
            session.Execute("wait 3");
            Assert.Equal(85f, human.healthSetter.health);
            Assert.Empty(human.GetComponent<PoisonSetter>().poisons);
            Assert.Empty(human.effectSetter.runners);
            session.Execute("wait 2");
            Assert.Equal(85f, human.healthSetter.health);
        }
    }

    [Fact]
    public void AStunHoldsMovesAndAttacksUntilItLiftsOrIsCleansed()
    {
        using (Play play = new Play())
        {
            Session session = Match(play);
            Player human = Play.Human(), bot = Bot();
            AttackAbilitySetter attack = human.GetComponent<AttackAbilitySetter>();
            Hit(human, bot, session.scene.stun);
            session.Execute("wait 0.1");
            // The stun both stops movement and adds one attack prohibitor; after 1 s both are
            // taken back and the stun list is empty.
            Assert.False(human.enableToMove);
            Assert.Equal(1, attack.attackProhibitorCount);
            Assert.Contains("text FloatingText: Stunned!", FloatingTexts(session));

            session.Execute("wait 1");
            Assert.True(human.enableToMove);
            Assert.Equal(0, attack.attackProhibitorCount);
            Assert.Empty(human.GetComponent<StunSetter>().stuns);

            Hit(human, bot, session.scene.stun);
            session.Execute("wait 0.1");
            // The human cleanses itself as source, ending the second stun before its time and
            // leaving no runner.
            Hit(human, human, session.scene.cleanse);
            session.Execute("wait 0.1");
            Assert.True(human.enableToMove);
            Assert.Equal(0, attack.attackProhibitorCount);
            Assert.Empty(human.effectSetter.runners);
        }
    }

    [Fact]
    public void ImmunityBlocksDamageAndStunsWhileItLasts()
    {
        using (Play play = new Play())
        {
            Session session = Match(play);
            Player human = Play.Human(), bot = Bot();
            // Applied straight, not through Hit; while it lasts neither the hit's damage nor the
            // stun gets through, and after 2 s a hit lands again.
            human.effectSetter.NewEffect(session.scene.shield, human, null);
            session.Execute("wait 0.1");
            Hit(human, bot, session.scene.hit);
            Hit(human, bot, session.scene.stun);
            session.Execute("wait 0.1");
            Assert.Equal(100f, human.healthSetter.health);
            Assert.True(human.enableToMove);

            session.Execute("wait 2");
            Hit(human, bot, session.scene.hit);
            session.Execute("wait 0.1");
            Assert.True(human.healthSetter.health < 100f);
        }
    }

    [Fact]
    public void ABuffRaisesTheStatUntilItEndsOrIsRemoved()
    {
        using (Play play = new Play())
        {
            Session session = Match(play);
            Player human = Play.Human();
            AttackRateSetter rate = human.GetComponent<AttackRateSetter>();
            human.effectSetter.NewEffect(session.scene.rage, human, null);
            session.Execute("wait 0.1");
            // Rage adds 0.5 to the rate of 1 and shows "Attack +%50.0"; after 3 s the rate is back
            // to 1.
            Assert.Equal(1.5f, rate.attackRate);
            Assert.Contains("text FloatingText: Attack +%50.0", FloatingTexts(session));
            session.Execute("wait 3");
            Assert.Equal(1f, rate.attackRate);

            human.effectSetter.NewEffect(session.scene.rage, human, null);
            session.Execute("wait 0.1");
            // Cleanse removes the second rage before its time, emptying positiveBuffs too.
            human.effectSetter.NewEffect(session.scene.cleanse, human, null);
            session.Execute("wait 0.1");
            Assert.Equal(1f, rate.attackRate);
            Assert.Empty(rate.positiveBuffs);
        }
    }

    [Fact]
    public void HealsStopAtMaxHealth()
    {
        using (Play play = new Play())
        {
            Session session = Match(play);
            Player human = Play.Human();
            // The tick from the bot takes 5 within 1.1 s.
            human.effectSetter.NewEffect(session.scene.poisonTick, Bot(), null);
            session.Execute("wait 1.1");
            Assert.Equal(95f, human.healthSetter.health);

            human.effectSetter.NewEffect(session.scene.heal, human, null);
            session.Execute("wait 0.5");
            // The heal's 30 would give 125, but health stops at the maximum of 100; the floating
            // text still shows the full 30.
            Assert.Equal(100f, human.healthSetter.health);
            Assert.Contains("text FloatingText: 30", FloatingTexts(session));
        }
    }

    [Fact]
    public void TheShieldItemCleansesEveryBuffHoldAndPoisonThenShields()
    {
        using (Play play = new Play())
        {
            // The shield item is got and put in the backpack before the mode loads.
            Session session = Match(play, "type AdminConsole Get_Countable_Shield_1", "click ViewItem", "click AddToBackPack");
            GameScene scene = session.scene;
            Player human = Play.Human(), bot = Bot();
            Buff healUp = Content.Asset<Buff>("HealUp"), healDown = Content.Asset<Buff>("HealDown");
            healUp.healRate = 0.5f;
            healDown.healRate = -0.25f;
            healUp.effectTime = healDown.effectTime = 5f;
            healUp.removeEffetsAfterEffectTime = healDown.removeEffetsAfterEffectTime = true;
            foreach (Effect effect in new Effect[] { scene.rage, scene.rage, scene.haste, healUp, healDown })
            {
                human.effectSetter.NewEffect(effect, human, null);
            }
            foreach (Effect effect in new Effect[] { scene.bind, scene.hush, scene.poison, scene.bleeding })
            {
                Hit(human, bot, effect);
            }
            session.Execute("wait 0.1");
            // Two rages stack: attack rate 1 + 0.5 + 0.5 = 2; heal rate 1 + 0.5 - 0.25 = 1.25; the
            // bind keeps the human from moving.
            Assert.Equal(2f, human.GetComponent<AttackRateSetter>().attackRate);
            Assert.Equal(1.25f, human.GetComponent<HealRateSetter>().healRate);
            Assert.False(human.enableToMove);

            session.Execute("click BackPack");
            // Opening the backpack and using the slot spends the shield item, which must put every
            // rate back to 1 and lift the bind, prohibitors and poisons.
            session.Execute("click UseSlot");
            session.Execute("wait 0.1");
            Assert.Equal(1f, human.GetComponent<AttackRateSetter>().attackRate);
            Assert.Equal(1f, human.GetComponent<SpeedRateSetter>().speedRate);
            Assert.Equal(1f, human.GetComponent<HealRateSetter>().healRate);
            Assert.Equal(1f, human.healthSetter.healRate);
            Assert.True(human.enableToMove);
            Assert.Equal(0, human.GetComponent<AttackAbilitySetter>().attackProhibitorCount);
            Assert.Empty(human.GetComponent<PoisonSetter>().poisons);

            // The shield follows the cleanse: a hit leaves the body's health as it was.
            float health = human.healthSetter.health;
            Hit(human, bot, scene.hit);
            session.Execute("wait 0.1");
            Assert.Equal(health, human.healthSetter.health);
            Assert.DoesNotContain("Exception", play.output.ToString());
        }
    }

    [Fact]
    public void EventAndHealthBasedEffectorsActForTheirHolderWhileTheyLast()
    {
        using (Play play = new Play())
        {
            Session session = Match(play);
            GameScene scene = session.scene;
            Player human = Play.Human(), bot = Bot();
            // Crits are ruled out on both sides, so each hit is exactly 10.
            Gain(human, s => s.criticalChance = -1f);
            Gain(bot, s => s.criticalChance = -1f);
            human.effectSetter.NewEffect(scene.tide, human, null);
            human.effectSetter.NewEffect(scene.execute, human, null);
            session.Execute("wait 0.1");

            // Each hit taken heals 5 while the tide lasts.
            Hit(human, bot, scene.hit);
            session.Execute("wait 0.1");
            // 100 - 10 + 5 = 95.
            Assert.Equal(95f, human.healthSetter.health);

            // The holder's blows double on a body below half its health; the holder takes none more.
            Hit(bot, human, scene.hit);
            session.Execute("wait 0.1");
            Assert.Equal(90f, bot.healthSetter.health);
            // SetHealth adds: 90 - 50 = 40, below half, so the blow doubles to 20, leaving 20.
            bot.healthSetter.SetHealth(-50f);
            Hit(bot, human, scene.hit);
            session.Execute("wait 0.1");
            Assert.Equal(20f, bot.healthSetter.health);

            // After their time neither acts.
            session.Execute("wait 5");
            Hit(bot, human, scene.hit);
            Hit(human, bot, scene.hit);
            session.Execute("wait 0.1");
            // After 5 s both have ended: the bot loses a plain 10 (20 to 10), the human 10 with no
            // heal (95 to 85).
            Assert.Equal(10f, bot.healthSetter.health);
            Assert.Equal(85f, human.healthSetter.health);
        }
    }

    [Fact]
    public void TheChampionsTitleReflectsAQuarterOfEachHitWithItsText()
    {
        using (Play play = new Play())
        {
            Session session = Match(play, "type AdminConsole Get_Title_Champion", "click OpenWardrobe", "click WearTitle", "click CloseWardrobe");
            Player human = Play.Human(), bot = Bot();
            Gain(bot, s => s.criticalChance = -1f);
            session.Execute("wait 0.1");

            Hit(human, bot, session.scene.hit);
            session.Execute("wait 0.1");
            // A quarter of the bot's 10, 2.5, goes back to the bot: the human takes 7.5 (92.5) and
            // the bot 2.5 (97.5).
            Assert.Equal(92.5f, human.healthSetter.health);
            Assert.Equal(97.5f, bot.healthSetter.health);
            Assert.Contains("text FloatingText: Reflected 2.5!", FloatingTexts(session));
        }
    }

    /// <summary>The match's plain hit from source on target; the target's health after it.</summary>
    private static float Struck(Session session, Player target, Player source)
    {
        // The hit is given 0.1 s to land before health is read.
        Hit(target, source, session.scene.hit);
        session.Execute("wait 0.1");
        return target.healthSetter.health;
    }

    [Fact]
    public void PenetrationCountsFromItsOwnDefaultsAndDefenceItTakesAwayStillCountsAsOne()
    {
        using (Play play = new Play())
        {
            Session session = Match(play);
            Player human = Play.Human(), bot = Bot();
            // A flat default of 5 leaves the rate at its own default, none: defence 10 - 5.
            bot.armorPenetrationSetter.defaultArmorPenetration.value = 5f;
            bot.Spawn();
            Gain(bot, s => s.criticalChance = -1f);
            session.Execute("wait 0.1");
            // Defence 10 - 5 = 5 against attack 10 takes 20: 100 to 80.
            Assert.Equal(80f, Struck(session, human, bot));

            // Penetration equal to defence: attack 10 over defence 1, 20 * (10 - 8/10) / 2.
            Gain(bot, s => s.armorPenetration = 5f);
            // SetHealth adds 20, bringing the human back to 100; the gain brings penetration to
            // 10, equal to defence, which still counts as 1: 20 * 9.2 / 2 = 92, leaving 8.
            human.healthSetter.SetHealth(20f);
            session.Execute("wait 0.1");
            Assert.Equal(8f, Struck(session, human, bot));
        }
    }

    [Fact]
    public void AReflectorReflectsNoMoreAfterItsTimeAndANewOneReflectsAgain()
    {
        using (Play play = new Play())
        {
            Session session = Match(play);
            Player human = Play.Human(), bot = Bot();
            Gain(bot, s => s.criticalChance = -1f);
            DamageReflector thorns = Timed(Content.Asset<DamageReflector>("Thorns"), 1f);
            // Half of each hit goes back to its source and the holder takes what remains.
            thorns.damageSituation = DamageSituation.takeRemainFromReflected;
            thorns.reflectChance = 1f;
            thorns.reflectAmount = 0.5f;
            human.effectSetter.NewEffect(thorns, human, null);
            // The 1 s reflector has ended by 1.5 s, so the hit lands whole: 90, with the bot
            // untouched.
            session.Execute("wait 1.5");
            Assert.Equal(90f, Struck(session, human, bot));
            Assert.Equal(100f, bot.healthSetter.health);

            human.effectSetter.NewEffect(thorns, human, null);
            session.Execute("wait 0.1");
            // A new copy reflects again: 5 of the 10 go back, 90 to 85 and 100 to 95.
            Assert.Equal(85f, Struck(session, human, bot));
            Assert.Equal(95f, bot.healthSetter.health);
            Assert.DoesNotContain("Exception", play.output.ToString());
        }
    }

    [Fact]
    public void RegenOfRemainingHealthPaysAloneAndARespawnsDefaultRegenIsFlat()
    {
        using (Play play = new Play())
        {
            Session session = Match(play);
            Player human = Play.Human();
            Healer regen = Timed(Content.Asset<Healer>("Regen"), 5.5f);
            regen.healUsageType = HealUsageType.healthRegen;
            regen.healType = HealType.percentageOfRemain;
            regen.percentageHealAmount = 0.1f;
            // SetHealth adds -50, leaving 50; one payment of 10% of that remaining 50 gives 55 by
            // 5.2 s.
            human.healthSetter.SetHealth(-50f);
            human.effectSetter.NewEffect(regen, human, null);
            session.Execute("wait 5.2");
            Assert.Equal(55f, human.healthSetter.health);
            session.Execute("wait 0.5");

            // A default regen of 1 heals 1 each five seconds, not all that is lost.
            human.GetComponent<HealthRegenSetter>().defaultHealthRegen.value = 1f;
            // After the respawn with the new default, health drops by 50 to 50, and 5 s of a flat
            // regen of 1 bring back only 1: 51.
            human.Spawn();
            human.healthSetter.SetHealth(-50f);
            session.Execute("wait 5");
            Assert.Equal(51f, human.healthSetter.health);
        }
    }

    [Fact]
    public void AgilityRefillsAtItsOwnSpeedHoweverOftenItIsSpent()
    {
        UnityEngine.Engine.Reset();
        AgilitySetter agility = new UnityEngine.GameObject("Agility").AddComponent<AgilitySetter>();
        agility.currentAgility = GameScene.Number(10f);
        agility.maxAgility = GameScene.Number(10f);
        agility.agilityIncreasingSpeed = GameScene.Number(1f);
        for (int i = 0; i < 3; i++)
        {
            // Three spends of 3 take 10 down to 1.
            agility.ChangeAgility(-3f);
        }
        // Steps run until the value first leaves 1, at most ten; it must then read 2, one refill
        // at the speed of 1 rather than one per spend.
        for (int i = 0; i < 10 && agility.currentAgility.value == 1f; i++)
        {
            UnityEngine.Engine.Step();
        }
        Assert.Equal(2f, agility.currentAgility.value);
    }

    // Runners of one effect side by side: copies, removals, and parents with children of their own.

    /// <summary>A pack of one sequence for each effect: they run side by side.</summary>
    private static EffectPack Sequences(params Effect[] effects)
    {
        // The first effect fills the pack's own sequence from Pack; each further one gets a
        // sequence of its own, so all start together.
        EffectPack pack = GameScene.Pack(effects[0]);
        foreach (Effect effect in effects.Skip(1))
        {
            pack.sequences.Add(new EffectSequence { effects = new List<Effect> { effect } });
        }
        return pack;
    }

    /// <summary>
    /// A poison beside a heal, in a pack of two sequences, whose own two ticks run side by side:
    /// one after a second, one after three.
    /// </summary>
    private static EffectPack TwinPoison(GameScene scene)
    {
        // The late tick takes 5 at 3 s; with the poison tick's 5 at 1 s, one twin poison costs 10
        // in all.
        Healer late = Content.Asset<Healer>("LateTick");
        late.constantHealAmount = -5f;
        late.effectAfterTime = 3f;
        late.instantEffect = true;
        Poisoner twin = Content.Asset<Poisoner>("Twin");
        twin.poisonType = PoisonType.Poison;
        // Marked as parent, the poison holds its own damage pack, whose two ticks run side by
        // side.
        twin.parentEffect = true;
        twin.poisonDamage = Sequences(scene.poisonTick, late);
        return Sequences(twin, scene.heal);
    }

    [Fact]
    public void TwoCopiesOfANonStackingBuffArrivingTogetherApplyOnceAndACopyAfterTheEndApplies()
    {
        using (Play play = new Play())
        {
            Session session = Match(play);
            Player human = Play.Human();
            AttackRateSetter rate = human.GetComponent<AttackRateSetter>();
            Buff focus = Timed(Content.Asset<Buff>("Focus"), 3f);
            focus.attackRate = 0.5f;
            // Given twice in one frame, the non-stacking buff applies once: 1 + 0.5 = 1.5, not 2.
            focus.ifThereIsSameEffectDontApply = true;
            human.effectSetter.NewEffect(focus, human, null);
            human.effectSetter.NewEffect(focus, human, null);
            session.Execute("wait 0.1");
            Assert.Equal(1.5f, rate.attackRate);

            // An ended copy no longer counts, whichever runner the next copy is given.
            human.effectSetter.NewEffect(Timed(Content.Asset<Buff>("Spark"), 1f), human, null);
            // By 3.5 s both focus (3 s) and spark (1 s) have ended, so the rate is 1 before the
            // new focus.
            session.Execute("wait 3.5");
            Assert.Equal(1f, rate.attackRate);
            human.effectSetter.NewEffect(focus, human, null);
            session.Execute("wait 0.1");
            Assert.Equal(1.5f, rate.attackRate);
        }
    }

    [Fact]
    public void RemovingAPackOrAPoisonTakesEveryRunnerOfIt()
    {
        using (Play play = new Play())
        {
            Session session = Match(play);
            Player human = Play.Human();
            AttackRateSetter rate = human.GetComponent<AttackRateSetter>();

            // A cleansed poison ticks no more.
            Hit(human, Bot(), TwinPoison(session.scene));
            session.Execute("wait 0.1");
            // The cleanse lands 0.1 s in, before the 1 s tick and the 3 s late tick; 3.5 s on,
            // health is still 100.
            human.effectSetter.NewEffect(session.scene.cleanse, human, null);
            session.Execute("wait 3.5");
            Assert.Equal(100f, human.healthSetter.health);
            Assert.Empty(human.GetComponent<PoisonSetter>().poisons);

            // Below half health a rally lends a fury; above it again, it takes every fury back.
            Buff fury = Timed(Content.Asset<Buff>("Fury"), 30f);
            fury.attackRate = 0.5f;
            EventBasedEffector rally = Timed(Content.Asset<EventBasedEffector>("Rally"), 30f);
            rally.basedEventType = BasedEventType.OnHealthLowThan;
            rally.extraInformation = 0.5f;
            rally.effectOnEvent = GameScene.Pack(fury);
            human.effectSetter.NewEffect(rally, human, null);
            session.Execute("wait 0.1");
            // Health falls by 60 to 40, under the rally's half, which lends one fury; the fury
            // landed by Hit adds another: 1 + 0.5 + 0.5 = 2.
            human.healthSetter.SetHealth(-60f);
            Hit(human, human, fury);
            session.Execute("wait 0.1");
            Assert.Equal(2f, rate.attackRate);
            // Back to 70, above half; the rate returns to 1, so both furies, the hit's included,
            // are taken.
            human.healthSetter.SetHealth(30f);
            session.Execute("wait 0.1");
            Assert.Equal(1f, rate.attackRate);
        }
    }

    [Fact]
    public void EachOfTwoPoisonsEndsWithItsOwnTicks()
    {
        using (Play play = new Play())
        {
            Session session = Match(play);
            Player human = Play.Human();
            // Two different bots are the sources, so the poisons do not merge as one player's
            // poisons do; the match must hold at least two bots.
            Player[] bots = Object.FindObjectsOfType<Player>().Where(p => p.controller is AIController).ToArray();
            EffectPack twin = TwinPoison(session.scene);
            PoisonSetter poison = human.GetComponent<PoisonSetter>();
            // Ticks come from the first poison at 1 s and 3 s, from the second at 1.5 s and 3.5 s:
            // at 1.6 s two early ticks leave 90, at 3.6 s the late ones leave 80 and both poisons
            // have ended.
            Hit(human, bots[0], twin);
            session.Execute("wait 0.5");
            Hit(human, bots[1], twin);
            session.Execute("wait 1.1");
            Assert.Equal(90f, human.healthSetter.health);
            Assert.Equal(2, poison.poisons.Count);
            session.Execute("wait 2");
            Assert.Equal(80f, human.healthSetter.health);
            Assert.Empty(poison.poisons);
        }
    }

    [Fact]
    public void ADeathHandsEveryRunnerBackToThePool()
    {
        using (Play play = new Play())
        {
            Session session = Match(play);
            Player bot = Bot();
            Hit(bot, bot, session.scene.rage);
            Hit(bot, bot, session.scene.haste);
            session.Execute("wait 0.1");
            // The human is passed as killer; after the death no runner of the rage or haste stays
            // active.
            bot.Die(Play.Human());
            session.Execute("wait 0.1");
            Assert.Empty(bot.effectSetter.effectRunnerPooler.activeEffectRunners);
        }
    }

    [Fact]
    public void AnUnstoppableHealPassesAHealProhibitor()
    {
        using (Play play = new Play())
        {
            Session session = Match(play);
            Player human = Play.Human();
            Prohibitor wound = Timed(Content.Asset<Prohibitor>("Wound"), 5f);
            wound.healProhibitor = true;
            Healer mend = Content.Asset<Healer>("Mend");
            mend.constantHealAmount = 30f;
            mend.instantEffect = true;
            mend.unstoppable = true;
            // Health is 50 after the drop; the wound stops the plain heal, so 50 stays, while the
            // unstoppable mend adds its 30: 80.
            human.healthSetter.SetHealth(-50f);
            human.effectSetter.NewEffect(wound, human, null);
            session.Execute("wait 0.1");
            human.effectSetter.NewEffect(session.scene.heal, human, null);
            session.Execute("wait 0.1");
            Assert.Equal(50f, human.healthSetter.health);
            human.effectSetter.NewEffect(mend, human, null);
            session.Execute("wait 0.1");
            Assert.Equal(80f, human.healthSetter.health);
        }
    }

    [Fact]
    public void AnEndedHealthBasedBonusHidesNoLaterOne()
    {
        using (Play play = new Play())
        {
            Session session = Match(play);
            Player human = Play.Human(), bot = Bot();
            Gain(human, s => s.criticalChance = -1f);
            HealthBasedEffector finish = Timed(Content.Asset<HealthBasedEffector>("Finish"), 1f);
            finish.compareCondition = CompareCondition.Lower;
            finish.compareAmount = 0.8f;
            finish.givenDamage = 1f;
            human.effectSetter.NewEffect(finish, human, null);
            human.effectSetter.NewEffect(session.scene.execute, human, null);
            // The bot falls to 40, below both 0.8 and half; finish lasts 1 s and has ended by 1.5
            // s while execute still runs, so the hit doubles to 20, leaving 20.
            bot.healthSetter.SetHealth(-60f);
            session.Execute("wait 1.5");
            Hit(bot, human, session.scene.hit);
            session.Execute("wait 0.1");
            Assert.Equal(20f, bot.healthSetter.health);
        }
    }
}
