using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The Player: boots the game, then reads commands from standard input, one a line, until quit or the end of input.
/// Options: --data DIR (else GAME_DATA_PATH, else ./saves), --platform android|ios|standalone, --screen WxH.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        string data = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
        string platform = "standalone";
        int width = 1280, height = 720;
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--data") data = args[i + 1];
            else if (args[i] == "--platform") platform = args[i + 1];
            else if (args[i] == "--screen")
            {
                string[] s = args[i + 1].Split('x');
                width = int.Parse(s[0]);
                height = int.Parse(s[1]);
            }
            else
            {
                Console.Error.WriteLine("usage: Player [--data DIR] [--platform android|ios|standalone] [--screen WxH]");
                return 2;
            }
        }
        Boot.Start(Path.GetFullPath(string.IsNullOrEmpty(data) ? "saves" : data), Boot.Language(Environment.GetEnvironmentVariable("LANG")),
            Boot.Platform(platform), width, height);

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] w = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) continue;
            string arg = w.Length > 1 ? w[1].Trim() : null;
            switch (w[0])
            {
                case "frames":
                    if (int.TryParse(arg, out int n)) EngineHost.RunFrames(n);
                    else Console.WriteLine("usage: frames N");
                    break;
                case "dump":
                    Console.Write(EngineHost.Dump(arg));
                    break;
                case "focus":
                    EngineHost.Focus(arg == "on");
                    break;
                case "quit":
                    return 0;
                case "click": case "down": case "up": case "exit": case "drag": case "touch": case "type":
                    Console.WriteLine("not yet: " + w[0]);
                    break;
                default:
                    Console.WriteLine("unknown command: " + line);
                    break;
            }
        }
        return 0;
    }
}
