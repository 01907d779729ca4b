/*
 * Drives whole matches through Play and Session to check how bots choose and carry out behaviours.
 * Each test loads a mode with admin console commands and places players by hand. It then either
 * lets simulated time pass with "wait" commands and checks positions, health and shown text, or
 * calls the AI's CheckNewState on fresh state data to read one decision with no time passing. Team
 * and Bots find players and bot controllers by team number. The last test builds a behaviour
 * controller alone after an engine reset and checks its lock rules call by call.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BotTests
{
    /// <summary>The first four teams stand in their spawn areas, the rest far off; the match starts at 1 s.</summary>
    private static Session StartArena(Play play, string mode = "Solo_Arena")
    {
        // The mode name is joined to LoadMode_, so the default types LoadMode_Solo_Arena; the
        // closing 0.8 s wait runs before any player is moved.
        Session session = play.Start("wait 1", "type AdminConsole LoadMode_" + mode, "click HelperOk", "wait 0.8");
        // Players are read once, after the mode has loaded; those numbered above 3 are pushed 100
        // units along x, so the distances a test sets among teams 0 to 3 are not disturbed by
        // them.
        foreach (Player far in Object.FindObjectsOfType<Player>().Where(p => p.teamNo > 3))
        {
            far.transform.position += new Vector3(100f, 0f, 0f);
        }
        return session;
    }

    private static Player Team(int teamNo)
    {
        // Single throws unless exactly one player carries the number, so this suits modes with one
        // player per team; team modes go through Bots instead.
        return Object.FindObjectsOfType<Player>().Single(p => p.teamNo == teamNo);
    }

    private static AIController[] Bots(int teamNo)
    {
        return Object.FindObjectsOfType<AIController>().Where(b => b.player.teamNo == teamNo).ToArray();
    }

    [Fact]
    public void BotChasesTheHumanNearItAndStrikesItWithSlash()
    {
        using (Play play = new Play())
        {
            Session session = StartArena(play);
            Player human = Team(0), bot = Team(1);
            // The human starts 3 units to the bot's right; after 3 s the bot must stand within 1.5
            // of it and have cut its health, and the shown text must carry that health, formatted
            // by float's ToString, out of 100.
            human.transform.position = bot.transform.position + new Vector3(3f, 0f, 0f);

            session.Execute("wait 3");

            Assert.True(Vector3.Distance(bot.transform.position, human.transform.position) <= 1.5f);
            Assert.True(human.healthSetter.health < 100f);
            Assert.Contains("health " + human.healthSetter.health + "/100", session.Show());
        }
    }

    [Fact]
    public void FighterChasesTheClosestEnemyInItsAreaOnly()
    {
        using (Play play = new Play())
        {
            StartArena(play);
            Player human = Team(0), bot = Team(1), other = Team(2), outside = Team(3);
            AIController ai = (AIController)bot.controller;
            // Distances from the bot: human sqrt(1 + 9) ≈ 3.16, other sqrt(4 + 4) ≈ 2.83, outside
            // 10.5. Only the first two count as in the area, so its reach lies between 3.16 and
            // 10.5, and the closer one, other, is chosen.
            human.transform.position = bot.transform.position + new Vector3(3f, 1f, 0f);
            other.transform.position = bot.transform.position + new Vector3(-2f, -2f, 0f);
            outside.transform.position = bot.transform.position + new Vector3(0f, 10.5f, 0f);

            // State is read and the decision taken at once, with no frame run, so the hand-placed
            // positions are exactly what the AI weighs.
            StateData state = ai.stateSetter.GetStateData(0f, 0f);
            AIBehaviour chosen = ai.ai.CheckNewState(state);

            Assert.Equal(2, state.enemiesOnArea.Count);
            Assert.Equal(AIState.ChasingTheEnemy, chosen.aiState);
            Assert.Same(other, chosen.targetPlayer);

            // Moved to sqrt(9 + 4) ≈ 3.61, other is now farther than the human's 3.16, so the
            // choice switches to the human.
            other.transform.position = bot.transform.position + new Vector3(-3f, -2f, 0f);
            Assert.Same(human, ai.ai.CheckNewState(ai.stateSetter.GetStateData(0f, 0f)).targetPlayer);
        }
    }

    [Fact]
    public void FighterFleesFromTheClosestEnemyOnlyBelowAThirdOfItsHealth()
    {
        using (Play play = new Play())
        {
            StartArena(play);
            Player human = Team(0), bot = Team(1);
            AIController ai = (AIController)bot.controller;
            human.transform.position = bot.transform.position + new Vector3(0f, 3f, 0f);
            // Teams 2 and 3 share one spot 20 units off, beyond the reach found above, leaving the
            // human as the only enemy in the area.
            Team(2).transform.position = Team(3).transform.position = bot.transform.position + new Vector3(20f, 0f, 0f);

            // Health 30 still chases and 29 flees, so the cut-off lies between them; with the
            // human 3 units straight up, the flight direction is the unit vector straight down.
            bot.healthSetter.health = 30f;
            Assert.Equal(AIState.ChasingTheEnemy, ai.ai.CheckNewState(ai.stateSetter.GetStateData(0f, 0f)).aiState);

            bot.healthSetter.health = 29f;
            AIBehaviour fleeing = ai.ai.CheckNewState(ai.stateSetter.GetStateData(0f, 0f));
            Assert.Equal(AIState.RunningAway, fleeing.aiState);
            Assert.Equal(new Vector3(0f, -1f, 0f), fleeing.targetDirection);

            // At 10.5 units the human is outside the area, so with no enemy in reach the bot idles
            // even at 29 health.
            human.transform.position = bot.transform.position + new Vector3(0f, 10.5f, 0f);
            Assert.Equal(AIState.Idle, ai.ai.CheckNewState(ai.stateSetter.GetStateData(0f, 0f)).aiState);
        }
    }

    [Fact]
    public void FarmerEatsPiecesUntilItsSlashEvolvesThenStrikesWithTheEvolutionsOwnLogic()
    {
        using (Play play = new Play())
        {
            Session session = StartArena(play, "Solo_IO");
            GameScene scene = session.scene;
            Player farmer = Team(1), human = Play.Human();
            AIController ai = (AIController)farmer.controller;
            // What the mode's rule tells the farmer's controller of each piece it eats.
            int heard = 0;
            // The holder stays inactive while the listener's event and response are set and is
            // switched on only after, so the listener is enabled once it has both.
            GameObject holder = new GameObject("PieceHeard");
            holder.SetActive(false);
            GameEventListener told = holder.AddComponent<GameEventListener>();
            told.Event = ai.ECollectedPiece;
            told.Response.AddListener(() => heard++);
            holder.SetActive(true);

            session.Execute("wait 3");
            Assert.True(heard >= 2);
            // Within 3 s the farmer has eaten at least two pieces, its element point reads level
            // 2, and the first skill slot holds the evolved slash, whose logic has replaced the
            // plain slash's among the AI's logic behaviours.
            Assert.Equal(2, farmer.GetComponent<ElementLevelSetter_SingleChase>().chasingElementPoint.elementLevel);
            Assert.Same(scene.slashEvolved, ai.skillSetters[0].skill);
            Assert.Contains(ai.ai.logicBehaviours, l => l.logic == scene.slashEvolved.skillLogics[0]);
            Assert.DoesNotContain(ai.ai.logicBehaviours, l => l.logic == scene.slash.skillLogics[0]);

            // Everyone but the farmer and the human goes to (40, 40), so the human, 1 unit away,
            // is the only one the farmer can strike in the next 1.5 s.
            foreach (Player other in Object.FindObjectsOfType<Player>().Where(p => p != farmer && p != human)) other.transform.position = new Vector3(40f, 40f, 0f);
            human.transform.position = farmer.transform.position + new Vector3(1f, 0f, 0f);
            session.Execute("wait 1.5");
            Assert.True(human.healthSetter.health < 100f);
        }
    }

    [Fact]
    public void FarmerTakesTheSafeWayToAPieceAndStopsLookingWhereNoWayIsSafe()
    {
        using (Play play = new Play())
        {
            Session session = StartArena(play, "Solo_IO");
            play.HoldBots();
            Player farmer = Team(1), human = Play.Human();
            AIController ai = (AIController)farmer.controller;
            foreach (Player other in Object.FindObjectsOfType<Player>().Where(p => p != farmer)) other.transform.position = new Vector3(40f, 40f, 0f);
            Piece[] pieces = Object.FindObjectsOfType<Piece>();
            // All pieces go to (-40, -40) and only two come back: pieces[0] 4 units right of the
            // farmer, pieces[1] 5 units below, so distance alone would pick pieces[0].
            foreach (Piece piece in pieces) piece.transform.position = new Vector3(-40f, -40f, 0f);
            Vector3 at = farmer.transform.position;
            pieces[0].transform.position = at + new Vector3(4f, 0f, 0f);
            pieces[1].transform.position = at + new Vector3(0f, -5f, 0f);
            // The human's blaze makes the fire object; after 0.6 s it is found by its name prefix
            // and then placed by hand.
            human.controller.skillSetters.Single(s => s.skill == session.scene.blaze).UseSkill();
            session.Execute("wait 0.6");
            SkillObjeController fire = Object.FindObjectsOfType<SkillObjeController>().Single(s => s.name.StartsWith("BlazeObje"));

            // The closer piece lies beyond an enemy's fire, so the farmer goes for the other one.
            fire.transform.position = at + new Vector3(2f, 0f, 0f);
            Assert.Equal(pieces[1].transform.position, ai.ai.CheckNewState(ai.stateSetter.GetStateData(0f, 0f)).targetPosition);

            // Standing in the fire, a roaming whose fallback also wants a safe way gives up.
            fire.transform.position = at;
            // The farmer's check-state logic collects data through a random-direction generator;
            // pointing its else case back at that same collector makes the fallback also need a
            // safe way. The scene's farmer asset stays changed for the rest of this play.
            AILogic_GenerateRandomDirection someWay = (AILogic_GenerateRandomDirection)session.scene.farmer.logics.OfType<AILogic_CheckState>().Single().dataCollector;
            someWay.elseCaseCollector = someWay.dataCollector;
            AIBehaviour roam = new AIBehaviour();
            // The check runs on a worker task and must end within 5000 ms; Wait returns false on
            // timeout, so a check that never returns fails the test instead of hanging it.
            Assert.True(System.Threading.Tasks.Task.Run(() => someWay.CheckBehaviour(ai.stateSetter.GetStateData(0f, 0f), roam)).Wait(5000));
            Assert.False(roam.available);
        }
    }

    [Fact]
    public void InvadersMarchOnThePowerSourceAndStrikeItDown()
    {
        using (Play play = new Play())
        {
            Session session = StartArena(play, "Team_IOHR");
            // Single also demands that team 0 has exactly one bot; with it switched off, only team
            // 1's bots act.
            Bots(0).Single().enabled = false;
            PowerSource source = Object.FindObjectsOfType<PowerSource>().Single();

            session.Execute("wait 4");
            // After 4 s every team-1 bot must be within 3 units of the power source and its health
            // below the maximum; 8 s more must bring the defeat result into the shown text.
            Assert.All(Bots(1), b => Assert.True(Vector3.Distance(b.transform.position, source.transform.position) < 3f));
            Assert.True(source.healthSetter.health < source.healthSetter.maxHealth);
            session.Execute("wait 8");
            Assert.Contains("text Result: Defeated", session.Show());
        }
    }

    [Fact]
    public void RaiderBracesInTheBosssFireThenLeavesItForAClearSafePlace()
    {
        using (Play play = new Play())
        {
            Session session = StartArena(play, "Boss_HRS");
            Player boss = Team(1);
            AIController raider = Bots(0)[0];
            // Every other AIController is switched off, whoever holds it, so only the raider acts
            // on its own and the boss's blaze comes from the test.
            foreach (AIController bot in Object.FindObjectsOfType<AIController>().Where(b => b != raider)) bot.enabled = false;
            session.Execute("wait 3");
            boss.transform.position = raider.transform.position - new Vector3(2f, 0f, 0f);
            boss.body.rotation = Quaternion.identity;
            boss.controller.skillSetters.Single(s => s.skill == session.scene.blaze).UseSkill();

            session.Execute("wait 0.5");
            SkillObjeController fire = Object.FindObjectsOfType<SkillObjeController>().Single(s => s.name.StartsWith("BlazeObje"));
            // After 0.5 s the raider still stands within 1.5 of the fire; 1 s later its guard is
            // on cooldown and it has moved beyond 1.5.
            Assert.True(Vector3.Distance(raider.transform.position, fire.transform.position) < 1.5f);
            session.Execute("wait 1");
            Assert.True(raider.skillSetters.Single(s => s.skill == session.scene.guard).onCooldown);
            Assert.True(Vector3.Distance(raider.transform.position, fire.transform.position) > 1.5f);
        }
    }

    [Fact]
    public void BossWardsItselfAsItComesInAndAgainBelowHalfItsHealth()
    {
        using (Play play = new Play())
        {
            Session session = StartArena(play, "Boss_HRS");
            Player boss = Team(1), human = Play.Human();
            foreach (AIController raider in Bots(0)) raider.enabled = false;
            Assert.Contains(session.Show().Split('\n'), line => line.StartsWith("body Hybrid Rebel Captain") && line.EndsWith("health 500/500"));
            session.Execute("wait 1");
            Assert.True(boss.effectSetter.damageImmune > 0);
            human.transform.position = boss.transform.position;
            // With the human on the boss, Q is pressed while the ward lasts, so health must stay
            // 500.
            session.Execute("key Q");
            session.Execute("wait 1");
            Assert.Equal(500f, boss.healthSetter.health);

            session.Execute("wait 3");
            // Three seconds on, the ward has run out and the same attack lowers health.
            Assert.Equal(0, boss.effectSetter.damageImmune);
            human.transform.position = boss.transform.position;
            session.Execute("key Q");
            session.Execute("wait 1");
            Assert.True(boss.healthSetter.health < 500f);
            // 240 is below half of 500, which must bring the ward back within 3 s.
            boss.healthSetter.health = 240f;
            session.Execute("wait 3");
            Assert.True(boss.effectSetter.damageImmune > 0);
        }
    }

    [Fact]
    public void BehaviourLocksRefuseChangesByTheirTypeUntilTheirTimeOrABreak()
    {
        Engine.Reset();
        AIBehaviourController controller = new GameObject("Bot").AddComponent<AIBehaviourController>();

        // BreakIfPriorityHigher on the first lock refuses Defensing at priority 1, which is not
        // above 1, and gives way to priority 2.
        Assert.True(controller.AttemptToChangeBehaviour(Behaviour(AIState.Idle, 1, LockType.BreakIfPriorityHigher)));
        Assert.False(controller.AttemptToChangeBehaviour(Behaviour(AIState.Defensing, 1, LockType.Unbreakable)));
        Assert.True(controller.AttemptToChangeBehaviour(Behaviour(AIState.Defensing, 2, LockType.Unbreakable)));

        // The Unbreakable lock now held refuses even priority 9; setting lockerTimer to the lock
        // time of 1 ends it, and priority 0 is then taken.
        Assert.False(controller.AttemptToChangeBehaviour(Behaviour(AIState.RunningAway, 9, LockType.Unbreakable)));
        controller.lockerTimer = 1f;
        Assert.True(controller.AttemptToChangeBehaviour(Behaviour(AIState.RunningAway, 0, LockType.BreakForSpecialStates, AIState.Idle)));

        // RunningAway's lock yields only to its special state, Idle: SearchingEnemy at 9 is
        // refused, Idle at 0 taken.
        Assert.False(controller.AttemptToChangeBehaviour(Behaviour(AIState.SearchingEnemy, 9, LockType.Unbreakable)));
        Assert.True(controller.AttemptToChangeBehaviour(Behaviour(AIState.Idle, 0, LockType.Unbreakable)));

        controller.BreakLock();
        Assert.True(controller.AttemptToChangeBehaviour(Behaviour(AIState.SearchingEnemy, 0, LockType.Unbreakable)));
        Assert.Equal(AIState.SearchingEnemy, controller.currentBehaviour.aiState);

        // An attack without a locker holds nothing and gives way to the next behaviour.
        controller.BreakLock();
        Assert.True(controller.AttemptToChangeBehaviour(new AIBehaviour { aiState = AIState.Attacking }));
        Assert.True(controller.AttemptToChangeBehaviour(Behaviour(AIState.Idle, 0, LockType.Unbreakable)));
    }

    private static AIBehaviour Behaviour(AIState state, int priority, LockType lockType, params AIState[] specialStates)
    {
        // Each call makes its own locker instance with a lock time of 1, so no two behaviours
        // share a lock.
        BehaviourLocker locker = ScriptableObject.CreateInstance<BehaviourLocker>();
        locker.lockType = lockType;
        locker.lockTime = 1f;
        locker.specialStates.AddRange(specialStates);
        return new AIBehaviour { aiState = state, priority = priority, behaviourLocker = locker };
    }
}
