// The start: a console program that does the engine's part for the game's scripts. It builds the
// scene in code, reads the player's actions as typed lines on standard input, and after each line
// prints the active objects with what they show. Its argument is the game server stand-in's
// player file.
using System;
using System.IO;

public static class Program
{
    public static void Main(string[] args)
    {
        Scene scene = new Scene(File.ReadAllLines(args[0]));
        scene.Print(Console.Out);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            scene.Run(line);
            scene.Print(Console.Out);
        }
    }
}
