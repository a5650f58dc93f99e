// The start: `dotnet run --project example -- SCENE` hosts the game from that scene (GUI_1 if none)
// and takes typed commands, one a line, while frames run in real time.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        string prefs = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.Create),
            "TreasureBeauty", "PlayerPrefs.txt");
        Host.Setup(prefs);
        Host.RealTime = true;
        Engine.Load(args.Length > 0 ? args[0] : "GUI_1");

        var lines = new BlockingCollection<string>();
        var reader = new Thread(() =>
        {
            string line;
            while ((line = Console.In.ReadLine()) != null) lines.Add(line);
            lines.CompleteAdding();
        }) { IsBackground = true };
        reader.Start();

        Console.WriteLine("scene " + Application.loadedLevelName + " started; type a command (help lists them)");
        while (true)
        {
            if (lines.TryTake(out string command))
            {
                Console.WriteLine("> " + command);
                if (!Host.Execute(command, Console.Out)) break;
            }
            else if (lines.IsCompleted)
            {
                PlayerPrefs.Save();
                break;
            }
            else
            {
                Host.Frame();
            }
        }
    }
}
