using System.Linq;
using UnityEngine;
using Xunit;

public class SkillTests
{
    /// <summary>A match started through the mode's helper, as a player starts it.</summary>
    private static Session Match(Play play)
    {
        return play.Start("wait 1", "type AdminConsole LoadMode_Solo_Arena", "click HelperOk", "wait 3");
    }

    private static Player Human()
    {
        return Object.FindObjectsOfType<Player>().Single(p => p.controller is HumanController);
    }

    private static Player[] Bots()
    {
        return Object.FindObjectsOfType<Player>().Where(p => p.controller is AIController).ToArray();
    }

    /// <summary>Puts a body at a distance in front of the human's skill position.</summary>
    private static void InFront(Player human, Player other, float distance)
    {
        other.transform.position = human.skillPosition.position + human.body.right * distance;
    }

    private static float Health(Player player)
    {
        return player.healthSetter.health;
    }

    [Fact]
    public void KeyQSlashesTheEnemyInFrontAndWaitsForItsCooldown()
    {
        using (Play play = new Play())
        {
            Session session = Match(play);
            Player enemy = Bots()[0];
            InFront(Human(), enemy, 1.5f);

            session.Execute("key Q");
            session.Execute("wait 1");
            float hit = Health(enemy);
            Assert.True(hit < 100f);

            session.Execute("key Q");
            session.Execute("wait 0.3");
            Assert.Equal(hit, Health(enemy));

            session.Execute("wait 1");
            session.Execute("key Q");
            session.Execute("wait 0.5");
            Assert.True(Health(enemy) < hit);
        }
    }
}
