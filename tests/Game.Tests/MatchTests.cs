using System.Linq;
using UnityEngine;
using Xunit;

public class MatchTests
{
    [Fact]
    public void LoadingAModeSetsTheArenaPlayersAndTimer()
    {
        using (Play play = new Play())
        {
            Session session = play.Start("wait 1", "type AdminConsole LoadMode_Solo_Arena", "click HelperOk");
            play.HoldBots();
            session.Execute("wait 3");
            GameScene scene = session.scene;

            Assert.Same(scene.gameStage, scene.stageManager.currentStage);
            Player[] players = Object.FindObjectsOfType<Player>();
            Assert.Equal(16, players.Length);
            Assert.Single(players, p => p.controller is HumanController && p.name == "Player");
            Assert.Equal(15, players.Count(p => p.controller is AIController));
            Assert.All(players, p => Assert.True(p.gameStarted && (p.controller is HumanController ? p.skills.Count == 5 : p.skills[0] == scene.slash) && p.healthSetter.health == 100f));
            Assert.Equal(16, scene.globalStateManager.activePlayers.Sum(team => team.Count));
            Assert.Contains("text Timer: 177", session.Show());
            Assert.Equal(16, session.Show().Split("body ").Length - 1);
        }
    }
}
