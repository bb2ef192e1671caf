using System;
using UnityEngine;

/// <summary>
/// The start: dotnet run --project example -- &lt;Scene&gt; [action ...]
/// Loads the scene, runs a few frames, performs the actions in order, prints the screen and quits
/// (PlayerPrefs.txt in the working folder keeps the progress for the next run).
/// </summary>
internal static class Program
{
    private const int startFrames = 5;

    public static int Main(string[] args)
    {
        if (args.Length == 0 || Array.IndexOf(Scenes.names, args[0]) < 0)
        {
            Console.WriteLine("usage: dotnet run --project example -- <Scene> [action ...]");
            Console.WriteLine("scenes: " + string.Join(", ", Scenes.names));
            Console.WriteLine("actions: frames:N key:K tap:Object.Method[:ArgObject] check:Toggle drag:Object:dx,dy");
            Console.WriteLine("         release:Object swipe:dx gui:Text hit:Object:Tag print");
            return 1;
        }

        Scenes.Register();
        Application.StartScene(args[0]);
        Application.RunFrames(startFrames);
        for (int i = 1; i < args.Length; i++)
        {
            Runner.Do(args[i]);
        }
        Console.Write(Runner.Screen());
        Application.Quit();
        return 0;
    }
}
