using System;
using UnityEngine;

/// <summary>
/// The start: dotnet run --project example -- [--screen WxH] &lt;Scene&gt; [action ...]
/// Sets the screen size (800x480 unless given), loads the scene, runs a few frames, performs the
/// actions in order, prints the screen and quits (PlayerPrefs.txt in the working folder keeps the
/// progress for the next run).
/// </summary>
internal static class Program
{
    private const int startFrames = 5;

    public static int Main(string[] args)
    {
        int first = 0;
        if (args.Length > 1 && args[0] == "--screen")
        {
            string[] size = args[1].Split('x');
            if (size.Length != 2 || !int.TryParse(size[0], out Screen.width) || !int.TryParse(size[1], out Screen.height)
                || Screen.width <= 0 || Screen.height <= 0)
            {
                Console.WriteLine("--screen needs WxH, for example 1280x720");
                return 1;
            }
            first = 2;
        }
        if (args.Length == first || Array.IndexOf(Scenes.names, args[first]) < 0)
        {
            Console.WriteLine("usage: dotnet run --project example -- [--screen WxH] <Scene> [action ...]");
            Console.WriteLine("scenes: " + string.Join(", ", Scenes.names));
            Console.WriteLine("actions: frames:N key:K tap:Object.Method[:ArgObject] check:Toggle drag:Object:dx,dy");
            Console.WriteLine("         release:Object swipe:dx gui:Text hit:Object:Tag print");
            return 1;
        }

        Scenes.Register();
        Application.StartScene(args[first]);
        Application.RunFrames(startFrames);
        for (int i = first + 1; i < args.Length; i++)
        {
            Runner.Do(args[i]);
        }
        Console.Write(Runner.Screen());
        Application.Quit();
        return 0;
    }
}
