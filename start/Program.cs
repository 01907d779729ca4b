using System;
using UnityEngine;

/// <summary>
/// The start: builds the scene in the data folder given (default "save"), then takes one command a
/// line from standard input until it ends or the game quits.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        Session session = new Session(args.Length > 0 ? args[0] : "save", Console.Out);
        string line;
        while (!Application.isQuitting && (line = Console.ReadLine()) != null)
        {
            session.Execute(line);
        }
        session.Close();
        return 0;
    }
}
