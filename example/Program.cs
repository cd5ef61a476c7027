// Starts the game on the engine's stand-in and runs the commands read from standard input, one a
// line. The optional argument names the file that keeps the saved progress.
using System;

public static class Program
{
    public static void Main(string[] args)
    {
        Scenes.Start(args.Length > 0 ? args[0] : "game.prefs");
        string line;
        while ((line = Console.ReadLine()) != null)
            Commands.Run(line, Console.Out);
    }
}
