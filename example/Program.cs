using System;
using UnityEngine;

/// <summary>
/// dotnet run --project example -- &lt;Panel&gt;: opens that panel's scene, runs a few frames, prints the screen,
/// then reads commands (click &lt;path&gt;, press &lt;path&gt;, release &lt;path&gt;, wait &lt;seconds&gt;, show, quit)
/// and prints the screen after each. Requests to the server are printed as they go out.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        if (args.Length == 0 || !Scenes.All.ContainsKey(args[0]))
        {
            Console.WriteLine("usage: dotnet run --project example -- <" + string.Join("|", Scenes.All.Keys) + ">");
            return 1;
        }
        Scenes.Open(args[0]);
        GameServer.OnRequest += packet => Console.WriteLine("-> " + Host.Describe(packet));
        Host.Frames(5);
        Console.Write(Host.Dump());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(' ', 2);
            string arg = words.Length > 1 ? words[1].Trim() : "";
            try
            {
                switch (words[0])
                {
                    case "quit": return 0;
                    case "click": Host.Click(arg); break;
                    case "press": Host.Press(Host.Find(arg), true); break;
                    case "release": Host.Press(Host.Find(arg), false); break;
                    case "wait": Host.Wait(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture)); break;
                    case "show": break;
                    case "": continue;
                    default: Console.WriteLine("unknown command: " + words[0]); continue;
                }
                Host.Frames(3);
            }
            catch (ArgumentException e)
            {
                Console.WriteLine(e.Message);
                continue;
            }
            Console.Write(Host.Dump());
        }
        return 0;
    }
}
