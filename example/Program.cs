// Starts the game: `dotnet run --project example [SCENE]`, then reads commands from standard input.
using System;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        var host = new Host(Console.Out);
        string scene = args.Length > 0 ? args[0] : "Menu";
        if (scene != "Menu" && scene != "SampleScene" && scene != "TestHp")
        {
            Console.Error.WriteLine("usage: dotnet run --project example [Menu|SampleScene|TestHp]");
            return 2;
        }
        host.Start(scene);
        string line;
        while (!EngineLoop.QuitRequested && (line = Console.ReadLine()) != null) host.Run(line);
        return 0;
    }
}
