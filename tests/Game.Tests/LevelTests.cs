/*
 * Level tests for a Solo_Arena human and for a standalone element chaser. A first kill raises the
 * player level and attack, and a second raises the fire element and swaps Slash for its evolved
 * form. An element at its final level stops raising level-up events. Enough kill points lift the
 * player through every remaining requirement in one update.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests
{
    [Fact]
    public void KillsRaiseTheLevelAndTheElementEvolvesTheSkill()
    {
        using (Play play = new Play())
        {
            Session session = play.Start("wait 1", "type AdminConsole LoadMode_Solo_Arena", "click HelperOk", "wait 2");
            // The human is picked by its controller type rather than by name.
            Player human = Object.FindObjectsOfType<Player>().Single(p => p.controller is HumanController);
            float attack = human.GetComponent<BaseAttackSetter>().attack;

            human.KilledEnemy();
            session.Execute("wait 0.1");
            Assert.Equal(2, human.GetComponent<PlayerLevelSetter>().currentLevel);
            // One level-up adds 2 to the attack while the first skill is still Slash.
            Assert.Equal(attack + 2f, human.GetComponent<BaseAttackSetter>().attack);
            Assert.Same(session.scene.slash, human.controller.skillSetters[0].skill);

            human.KilledEnemy();
            session.Execute("wait 0.1");
            // The second kill raises the element, not the player, to level 2, and that is what
            // evolves the skill and its Q icon.
            Assert.Equal(2, human.GetComponent<ElementLevelUI>().level);
            Assert.Same(session.scene.slashEvolved, human.controller.skillSetters[0].skill);
            Assert.Contains("image SkillQIcon: SlashII", session.Show());
            Assert.True(session.scene.content.fire == human.GetComponent<ElementLevelUpStatSetter>().currentElement);
        }
    }

    [Fact]
    public void AnElementAtItsFinalLevelTakesMorePointsWithoutLevellingUp()
    {
        Engine.Reset();
        StringVariable fire = Content.Text("Fire");
        Skill flame = Content.Asset<Skill>("Flame");
        flame.skillElementType = fire;
        ElementLevelSetter_MultipleChase chase = new GameObject("Chaser").AddComponent<ElementLevelSetter_MultipleChase>();
        chase.data = Content.Asset<ElementsLevelData>("Levels");
        // Fire gets a single requirement of 1 point, so the first gain reaches level 2, its final
        // level.
        chase.data.levelDatas.Add(new LevelData { elementName = fire, levelPoints = new System.Collections.Generic.List<int> { 1 } });
        chase.sameElementCoef = Content.Asset<IntVariable>("Coef");
        chase.sameElementCoef.value = 2;
        int ups = 0;
        chase.EOnElementLevelUp += () => ups++;
        chase.SetPoints(new System.Collections.Generic.List<Skill> { flame });

        // The second gain lands at the final level: no second event, and the level stays 2.
        chase.GainElementPoint(fire, null);
        chase.GainElementPoint(fire, null);
        Assert.Equal(1, ups);
        Assert.Equal(2, chase.chasingElementPoints[0].elementLevel);
    }

    [Fact]
    public void TheLastRequirementPassedLiftsThePlayerToTheTopLevel()
    {
        using (Play play = new Play())
        {
            Session session = play.Start("wait 1", "type AdminConsole LoadMode_Solo_Arena", "click HelperOk", "wait 2");
            Player human = Play.Human();
            // Ten kills of 10 points pass the mode's requirements of 10, 30 and 60.
            for (int i = 0; i < 10; i++)
            {
                human.KilledEnemy();
            }
            session.Execute("wait 0.1");
            // Ten kills of 10 points give 100 points, which pay 10, 30 and 60 in turn. That leaves
            // a score of 0 and takes the level from 1 to 4.
            Assert.Equal(4, human.GetComponent<PlayerLevelSetter>().currentLevel);
            Assert.Equal(0f, human.GetComponent<PlayerLevelSetter>().levelScore);
        }
    }
}
