using System;

// Reads the player's commands, one a line, until quit or the end of input.
public static class Program
{
    public static void Main()
    {
        Host host = new Host(Console.Out);
        string line;
        while ((line = Console.ReadLine()) != null && host.Run(line))
        {
        }
    }
}
