/*
 * Checks the skills a player uses in an arena match: keys and buttons, cooldowns, prohibitions,
 * hit limits, zones, evolution and object pooling. Match starts a session by choosing an element
 * pack, then loads the arena and closes its helper. Other helpers pick the bots by their AI
 * controller, place a body ahead of the human's skill position, and find a skill setter by name.
 * Tests read health, defense rates and each setter's onCooldown flag after timed waits, so the
 * wait lengths set the bounds on each cooldown or effect.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SkillTests
{
    /// <summary>A match started through the mode's helper, as a player starts it, with the element's pack.</summary>
    private static Session Match(Play play, string element = "Fire")
    {
        // The element is clicked before the mode loads so that the human's skills come from that
        // pack; Fire is the default.
        return play.Start("wait 1", "click " + element, "type AdminConsole LoadMode_Solo_Arena", "click HelperOk", "wait 3");
    }

    private static Player[] Bots()
    {
        // Bots are the players whose controller is an AIController.
        return Object.FindObjectsOfType<Player>().Where(p => p.controller is AIController).ToArray();
    }

    /// <summary>Puts a body at a distance in front of the human's skill position.</summary>
    private static void InFront(Player human, Player other, float distance)
    {
        // body.right is the facing, so the distance is measured straight ahead of where skills
        // start.
        other.transform.position = human.skillPosition.position + human.body.right * distance;
    }

    private static float Health(Player player)
    {
        return player.healthSetter.health;
    }

    private static SkillSetter Setter(Player player, string skill)
    {
        // Find returns null when no skill in the pack has that name.
        return player.controller.skillSetters.Find(s => s.skill.skillName.value == skill);
    }

    /// <summary>Runs the frame loop in steps and counts the steps in which the body lost health.</summary>
    private static int Drops(Session session, Player player, int steps, string wait)
    {
        // Each step compares health before and after one wait, so a step counts once however many
        // hits it held.
        int drops = 0;
        for (int i = 0; i < steps; i++)
        {
            float before = Health(player);
            session.Execute(wait);
            if (Health(player) < before) drops++;
        }
        return drops;
    }

    [Fact]
    public void KeyQSlashesTheEnemyInFrontAndWaitsForItsCooldown()
    {
        using (Play play = new Play())
        {
            Session session = Match(play);
            Player enemy = Bots()[0];
            InFront(Play.Human(), enemy, 1.5f);

            session.Execute("key Q");
            session.Execute("wait 1");
            float hit = Health(enemy);
            Assert.True(hit < 100f);

            // A second Q 1 s after the first does nothing within 0.3 s, because Slash is still
            // cooling down.
            session.Execute("key Q");
            session.Execute("wait 0.3");
            Assert.Equal(hit, Health(enemy));

            session.Execute("wait 1");
            session.Execute("key Q");
            session.Execute("wait 0.5");
            // 2.3 s after the first use Q hits again, so the cooldown has ended by then.
            Assert.True(Health(enemy) < hit);
        }
    }

    [Fact]
    public void SkillsWaitWhileAttackIsProhibited()
    {
        using (Play play = new Play())
        {
            Session session = Match(play);
            Player human = Play.Human();

            // A skill's animation locks the others until it ends.
            session.Execute("key Q");
            // While the animation of Q runs, E's button is locked and both the click and the key
            // are dropped, leaving Blaze off cooldown.
            Assert.Contains("button SkillE (locked)", session.Show());
            session.Execute("click SkillE");
            session.Execute("key E");
            session.Execute("wait 1");
            Assert.False(Setter(human, "Blaze").onCooldown);

            Prohibitor silence = ScriptableObject.CreateInstance<Prohibitor>();
            silence.attackProhibitor = true;
            silence.effectTime = 1f;
            silence.removeEffetsAfterEffectTime = true;
            // A 1 s attack prohibitor that is removed when its time ends locks E in the same way.
            human.effectSetter.NewEffectPack(new EffectUser(GameScene.Pack(silence), null, null, null, null, null));
            session.Execute("wait 0.1");
            Assert.Contains("button SkillE (locked)", session.Show());
            session.Execute("click SkillE");
            session.Execute("key E");
            session.Execute("wait 0.5");
            Assert.False(Setter(human, "Blaze").onCooldown);

            // 1.6 s after the prohibitor was added it is gone, and a click starts Blaze's
            // cooldown.
            session.Execute("wait 1");
            session.Execute("click SkillE");
            session.Execute("wait 0.5");
            Assert.True(Setter(human, "Blaze").onCooldown);
        }
    }

    [Fact]
    public void SlashHitsNoMoreEnemiesThanItsLimit()
    {
        using (Play play = new Play())
        {
            Session session = play.Start("wait 1", "type AdminConsole LoadMode_Solo_Arena", "click HelperOk");
            play.HoldBots();
            session.Execute("wait 3");
            Player human = Play.Human();
            Player[] bots = Bots();
            // Both bots stand 1 unit ahead, one 0.3 to each side.
            InFront(human, bots[0], 1f);
            InFront(human, bots[1], 1f);
            bots[0].transform.position += human.body.up * 0.3f;
            bots[1].transform.position -= human.body.up * 0.3f;

            session.Execute("key Q");
            session.Execute("wait 1");
            // Exactly one bot is hurt, which is the Slash's hit limit.
            Assert.Equal(1, bots.Count(b => Health(b) < 100f));
        }
    }

    [Fact]
    public void GuardRaisesItsUsersDefenseForAWhileAndWaitsForItsCooldown()
    {
        using (Play play = new Play())
        {
            Session session = Match(play, "Water");
            Player human = Play.Human();
            Player bot = Bots()[0];

            session.Execute("key W");
            session.Execute("wait 0.5");
            // Guard doubles the user's defense rate from 1 to 2 and leaves the bot's at 1.
            Assert.Equal(2f, human.GetComponent<DefenseRateSetter>().defenseRate);
            Assert.Equal(1f, bot.GetComponent<DefenseRateSetter>().defenseRate);
            Assert.True(Setter(human, "Guard").onCooldown);

            // By 3.5 s the guard has worn off, and a click then still falls inside the cooldown
            // and does nothing.
            session.Execute("wait 3");
            Assert.Equal(1f, human.GetComponent<DefenseRateSetter>().defenseRate);
            session.Execute("click SkillW");
            session.Execute("wait 0.5");
            Assert.Equal(1f, human.GetComponent<DefenseRateSetter>().defenseRate);

            // By 5.5 s the cooldown has ended and Guard raises defense again, so its cooldown ends
            // between 3.5 and 5.5 s.
            session.Execute("wait 1.5");
            session.Execute("click SkillW");
            session.Execute("wait 0.5");
            Assert.Equal(2f, human.GetComponent<DefenseRateSetter>().defenseRate);
        }
    }

    [Fact]
    public void ZonesStrikeWhileEnemiesStayOrAsTheyEnter()
    {
        using (Play play = new Play())
        {
            Session session = Match(play);
            Player human = Play.Human();
            Player enemy = Bots()[0];
            InFront(human, enemy, 2f);

            // The fire stays two seconds and burns every half second.
            session.Execute("key E");
            // Six half-second steps span 3 s, and four of them drop health: the fire's 2 s at one
            // burn per 0.5 s.
            Assert.Equal(4, Drops(session, enemy, 6, "wait 0.5"));

            // The zone strikes once as an enemy enters, and again only after it left.
            session.Execute("key R");
            // Staying in the zone of R for 1 s costs health only once.
            Assert.Equal(1, Drops(session, enemy, 4, "wait 0.25"));
            // Moving 5 units out and back to 0.5 counts as a new entry, which strikes once more.
            InFront(human, enemy, 5f);
            session.Execute("wait 0.25");
            InFront(human, enemy, 0.5f);
            Assert.Equal(1, Drops(session, enemy, 2, "wait 0.25"));
        }
    }

    [Fact]
    public void KeyFUsesThePacksFifthSkill()
    {
        using (Play play = new Play())
        {
            Session session = Match(play);
            Player human = Play.Human();
            Assert.Contains("image SkillFIcon: Execute", session.Show());

            session.Execute("key F");
            session.Execute("wait 0.5");
            Assert.True(Setter(human, "Execute").onCooldown);
            // Execute adds one health-based condition effect to its user, and the F cooldown bar
            // shows the cooldown running.
            Assert.Single(human.GetComponent<HealthBasedEffectSetter>().conditionEffects);
            Assert.DoesNotContain("bar SkillFCooldown: 0.00", session.Show());
        }
    }

    [Fact]
    public void ASlowedCooldownStopsAtItsMaxAndEndsWithARespawn()
    {
        using (Play play = new Play())
        {
            Session session = play.Start("wait 1", "type AdminConsole LoadMode_Dev_Test", "wait 3");
            play.HoldBots();
            Player human = Play.Human();
            BaseStat slow = ScriptableObject.CreateInstance<BaseStat>();
            slow.cooldown = 2f;
            // A cooldown of 2 asks for more than the cap allows: the 1 s Slash stops at 1.5 s, so
            // it is still on at 1.3 s and off by 2 s.
            slow.effectTime = 30f;
            human.effectSetter.NewEffectPack(new EffectUser(GameScene.Pack(slow), null, null, null, null, null));

            // The Slash's one second grows by at most half of it.
            session.Execute("key Q");
            session.Execute("wait 1.3");
            Assert.True(Setter(human, "Slash").onCooldown);
            session.Execute("wait 0.7");
            Assert.False(Setter(human, "Slash").onCooldown);

            // Dying ends the change: after the test mode's quick respawn, Slash is already off
            // cooldown 1.3 s after use.
            human.Die(Bots()[0]);
            session.Execute("wait 1");
            session.Execute("key Q");
            session.Execute("wait 1.3");
            Assert.False(Setter(human, "Slash").onCooldown);
        }
    }

    [Fact]
    public void ASkillWithoutARangeEvolvesAndItsEvolutionHearsEachCooldownChangeOnce()
    {
        using (Play play = new Play())
        {
            Session session = play.Start("wait 1");
            // The range prefab is removed before the match loads, so the Slash runs without one.
            session.scene.slash.rangePrefab = null;
            foreach (string command in new[] { "type AdminConsole LoadMode_Solo_Arena", "click HelperOk", "wait 2" }) session.Execute(command);
            Player human = Play.Human();
            // Two kills evolve the first skill into the evolved Slash.
            human.KilledEnemy();
            human.KilledEnemy();
            session.Execute("wait 0.1");
            Assert.Same(session.scene.slashEvolved, human.controller.skillSetters[0].skill);

            BaseStat slow = ScriptableObject.CreateInstance<BaseStat>();
            slow.cooldown = 0.2f;
            slow.effectTime = 30f;
            human.effectSetter.NewEffectPack(new EffectUser(GameScene.Pack(slow), null, null, null, null, null));
            session.Execute("wait 0.1");
            // The 0.2 change reaches the evolved skill once, leaving its cooldown at 1.2 s.
            Assert.Equal(1.2f, human.controller.skillSetters[0].skillCooldownTime, 3);
        }
    }

    [Fact]
    public void SkillObjectsGoneWithTheirDeadUserReturnToThePoolOnce()
    {
        using (Play play = new Play())
        {
            Session session = Match(play);
            Player human = Play.Human();
            foreach (SkillSetter setter in human.controller.skillSetters)
            {
                // Every pooled object is set to be destroyed when its user dies, the case checked
                // here.
                setter.pooler.deactiveSkillObjects.ForEach(o => o.skillBehaviourWhenPlayerDie = SkillBehaviourWhenPlayerDie.DestroyObject);
            }
            session.Execute("key E");
            session.Execute("wait 0.6");
            SkillObjePooler fires = Setter(human, "Blaze").pooler;
            // One Blaze fire is out after 0.6 s.
            Assert.Single(fires.activeSkillObjects);

            human.Die(Bots()[0]);
            session.Execute("wait 0.1");
            Assert.False(fires.deactiveSkillObjects[0].gameObject.activeSelf);
            // After the death every pool holds exactly its original count, with no object lost and
            // none returned twice.
            Assert.All(human.controller.skillSetters, s => Assert.Equal(s.skill.poolerObjectCount, s.pooler.deactiveSkillObjects.Count));
        }
    }
}
