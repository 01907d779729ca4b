/*
 * Clicks through the tools menu and checks each tool's effect on the scene. The checks cover a
 * generated floor with ground, border and "@" marker texts, a gold grant logged after two clicks,
 * and clearing the floor. They also cover giving the second team's bot the Champion title and
 * taking the test gold back when the session closes.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

public class ToolsTests
{
    [Fact]
    public void ToolButtonsRunTheDevelopersTools()
    {
        using (Play play = new Play())
        {
            Session session = play.Start("wait 1", "click Tools", "click GenerateFloor", "click RunBenchmark", "click AddGold", "click AddGold");
            GameScene scene = session.scene;

            GameObject floor = scene.floorGenerator.mapParent;
            Assert.Equal(6, floor.transform.Find("Ground").childCount);
            Assert.Equal(10, floor.transform.Find("Border").childCount);
            Assert.Equal(3, Object.FindObjectsOfType<TextMeshPro>().Count(text => text.text == "@"));
            // Two AddGold clicks log a count of 20, so each click adds 10.
            Assert.Contains("Gold Count: 20", play.output.ToString());

            session.Execute("click ClearFloor");
            // Unity's overloaded equality makes a destroyed object compare equal to null, which
            // shows ClearFloor destroyed the map parent.
            Assert.True(floor == null);

            // The player types' menu item gives the second team's bot its title in the next match.
            session.Execute("click ChangeTitles");
            session.Execute("type AdminConsole LoadMode_Solo_Arena");
            Player bot = Object.FindObjectsOfType<Player>().Single(p => p.teamNo == 1);
            Assert.Same(play.Content.champion, bot.GetComponent<PlayerProfileSetter>().playerProfile.title);

            // Closing the game puts the test gold back.
            session.Close();
            Assert.Equal(0, scene.goldKeeper.myGold.value);
        }
    }
}
