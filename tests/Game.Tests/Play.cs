using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the start does, over a data folder of the test's own, and types commands.
/// </summary>
public sealed class Play : IDisposable
{
    public readonly string folder = Path.Combine(Path.GetTempPath(), "arena-test-" + Guid.NewGuid().ToString("N"));
    public Session session;
    public StringWriter output;

    public Session Start(params string[] commands)
    {
        output = new StringWriter();
        // Every run of a test rolls the same dice.
        UnityEngine.Random.InitState(7);
        session = new Session(folder, output);
        foreach (string command in commands)
            session.Execute(command);
        return session;
    }

    public Content Content { get { return session.scene.content; } }

    /// <summary>The match's one human player.</summary>
    public static Player Human()
    {
        return System.Array.Find(UnityEngine.Object.FindObjectsOfType<Player>(), p => p.controller is HumanController);
    }

    /// <summary>The human kills every other player of the match.</summary>
    public static void HumanKillsTheOthers()
    {
        Player human = Human();
        foreach (Player other in UnityEngine.Object.FindObjectsOfType<Player>())
        {
            if (other != human) other.Die(human);
        }
    }

    /// <summary>Keeps the bots where they stand, for tests of what the human does alone.</summary>
    public void HoldBots()
    {
        foreach (AIController bot in UnityEngine.Object.FindObjectsOfType<AIController>())
        {
            bot.enabled = false;
        }
    }

    public int Count(StringVariable type)
    {
        CountableUser owned = Content.inventory.countables.Find(c => c.collectableType == type);
        return owned == null ? 0 : owned.count;
    }

    public void Dispose()
    {
        if (Directory.Exists(folder)) Directory.Delete(folder, true);
    }
}
