using System;
using System.Text;
using UnityEngine;

/// <summary>
/// Starts the game at the menu, then runs one command a line from standard input and prints the
/// screen after each, until the input ends or the game quits; then the scene ends as the app closes.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        Console.OutputEncoding = Encoding.UTF8;
        try
        {
            Boot.Start();
            Engine.Step();
        }
        catch (Exception e)
        {
            Console.Error.WriteLine("start failed: " + e);
            return 1;
        }
        Console.Write(ScreenPrinter.Print());
        bool echo = Console.IsInputRedirected;
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#"))
                continue;
            if (echo)
                Console.WriteLine("> " + line.Trim());
            Console.Write(Commands.Run(line));
        }
        Engine.Unload();
        return 0;
    }
}
