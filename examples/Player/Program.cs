using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The Player: boots the game, then reads commands from standard input, one a line, until quit or the end of input.
/// Options: --data DIR (else GAME_DATA_PATH, else ./saves), --platform android|ios|standalone, --screen WxH,
/// --web BASE (else GAME_WEB_BASE, else the promotion server's stand-in): where the game's web requests go.
/// Commands: frames N | click PATH | down PATH | up PATH | exit PATH (UI pointer events at the object's centre) |
/// drag PATH DX (over 10 frames) | touch down|move|up X Y [FINGER] (pixels from the bottom-left; runs one frame) |
/// type PATH TEXT | focus on|off | dump [PATH] | quit. PATH is a hierarchy path such as UI/MainView/BtnStart.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        string data = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
        string web = Environment.GetEnvironmentVariable("GAME_WEB_BASE");
        RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        int width = 1280, height = 720;
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--data") data = args[i + 1];
            else if (args[i] == "--platform" && Boot.Platform(args[i + 1], out platform)) continue;
            else if (args[i] == "--web") web = args[i + 1];
            else if (args[i] == "--screen")
            {
                string[] s = args[i + 1].Split('x');
                width = int.Parse(s[0]);
                height = int.Parse(s[1]);
            }
            else
            {
                Console.Error.WriteLine("usage: Player [--data DIR] [--platform android|ios|standalone] [--screen WxH] [--web BASE]");
                return 2;
            }
        }
        Boot.Start(Path.GetFullPath(string.IsNullOrEmpty(data) ? "saves" : data), Boot.Language(Environment.GetEnvironmentVariable("LANG")),
            platform, width, height, web);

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
                    EngineHost.Focus(false);
                    return 0;
                case "click": case "down": case "up": case "exit":
                    if (arg == null) Console.WriteLine("usage: " + w[0] + " PATH");
                    else if (w[0] == "click") EngineHost.Click(arg);
                    else EngineHost.Pointer(arg, w[0] == "down" ? EventTriggerType.PointerDown
                        : w[0] == "up" ? EventTriggerType.PointerUp : EventTriggerType.PointerExit);
                    break;
                case "drag":
                    int k = arg == null ? -1 : arg.LastIndexOf(' ');
                    if (k > 0 && float.TryParse(arg.Substring(k + 1), NumberStyles.Float, CultureInfo.InvariantCulture, out float dx))
                        EngineHost.Drag(arg.Substring(0, k).Trim(), dx);
                    else Console.WriteLine("usage: drag PATH DX");
                    break;
                case "touch":
                    string[] t = (arg ?? "").Split(' ', StringSplitOptions.RemoveEmptyEntries);
                    int phase = t.Length == 3 || t.Length == 4 ? Array.IndexOf(new[] { "down", "move", "up" }, t[0]) : -1, finger = 0;
                    if (phase >= 0 && float.TryParse(t[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float x)
                        && float.TryParse(t[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float y) && (t.Length == 3 || int.TryParse(t[3], out finger)))
                    {
                        EngineHost.Touch(phase == 0 ? TouchPhase.Began : phase == 1 ? TouchPhase.Moved : TouchPhase.Ended, new Vector2(x, y), finger);
                        EngineHost.RunFrame();
                    }
                    else Console.WriteLine("usage: touch down|move|up X Y [FINGER]");
                    break;
                case "type":
                    string[] p = (arg ?? "").Split(' ', 2);
                    if (p[0].Length > 0) EngineHost.Type(p[0], p.Length > 1 ? p[1] : "");
                    else Console.WriteLine("usage: type PATH TEXT");
                    break;
                default:
                    Console.WriteLine("unknown command: " + line);
                    break;
            }
        }
        EngineHost.Focus(false);
        return 0;
    }
}
