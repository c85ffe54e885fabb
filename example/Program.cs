using System;

/// <summary>
/// Starts the game and plays typed commands until they end or `quit`.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Host.Start();
        Console.Write(Host.Run("look"));
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.Write(Host.Run(line));
            if (line.Trim() == "quit")
            {
                return;
            }
        }
    }
}
