/*
 * The start: plays the host's part that Unity plays on a phone. `dotnet run -- DIR` builds scene 0
 * with DIR as Application.persistentDataPath, then reads one command a line (shared/HOST.md) and
 * prints the screen after each, until `quit` or the end of the input.
 */
using System;
using System.IO;

public static class Program
{
    public static void Main(string[] args)
    {
        var dir = args.Length > 0 ? args[0] : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".carousel-game");
        var host = new Host();
        Console.WriteLine(host.Start(dir));
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            if (line.Trim().Length > 0) Console.WriteLine(host.Run(line.Trim()));
        }
    }
}
