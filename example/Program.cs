// Starts the game as the Unity player would: the boot scene, the main menu, then the player's
// commands from standard input, one a line, each followed by what is on screen.
using System;

public static class Program
{
    public static void Main()
    {
        Boot.Start();
        Console.WriteLine("main menu");
        Console.Write(Commands.Screen());
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            Console.WriteLine(Commands.Run(line));
            Console.Write(Commands.Screen());
        }
    }
}
