/*
 * Stand-in for the Unity player (the engine's host part): sets up the engine stand-in (Assets folder,
 * persistent-data folder, frame step, scene order), loads the first scene (Scene_Logo), runs frames and
 * takes typed commands on standard input. Debug.Log lines are printed as they come.
 *
 * Start: dotnet run --project stubs/Player [-- --data DIR] [--assets DIR] [--step SECONDS] [--frames N] [--no-pace]
 *        (DIR defaults to $MIVEVEL_DATA, else ./persistent; --frames = frames run before the first prompt)
 * Commands (one a line; '#' starts a comment):
 *   frames N                 run N frames            until <name|path> [N]   run frames until the object is active
 *   click <name|path>        click a button          type <name|path> <text> type into an input field
 *   toggle <name|path> on|off                        slider <name|path> <v>
 *   press X Y / drag X Y / release                   mouse (screen pixels) on the puzzle board
 *   presscell C R / dragcell C R                     the same at board cell (column C, row R)
 *   screen                   the active scene, its active objects and texts
 *   quit
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

static class Program
{
    static int Main(string[] args)
    {
        string Arg(string name, string fallback) { int i = Array.IndexOf(args, name); return i >= 0 && i + 1 < args.Length ? args[i + 1] : fallback; }
        var assets = typeof(Program).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().First(a => a.Key == "AssetsFolder").Value;
        Host.AssetsRoot = Arg("--assets", assets);
        Host.PersistentDataPath = Arg("--data", Environment.GetEnvironmentVariable("MIVEVEL_DATA") ?? "persistent");
        Host.FrameStep = F(Arg("--step", "0.05"));
        Host.PaceToRealTime = !args.Contains("--no-pace");
        Host.SceneOrder = Enum.GetNames(typeof(LoadSceneManager.Scene)).ToList();
        Host.LoadFirstScene(nameof(LoadSceneManager.Scene.Scene_Logo));
        Host.RunFrames(int.Parse(Arg("--frames", "1")));

        string line;
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
        {
            var parts = line.Split('#')[0].Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0) continue;
            try
            {
                switch (parts[0])
                {
                    case "frames": Host.RunFrames(int.Parse(parts[1])); break;
                    case "until": Console.WriteLine(Host.RunUntil(() => Host.Find(parts[1]) != null, parts.Length > 2 ? int.Parse(parts[2]) : 600) ? "ok" : "not found"); break;
                    case "click": Host.Click(parts[1]); break;
                    case "type": Host.Type(parts[1], parts.Length > 2 ? parts[2] : ""); break;
                    case "toggle": Host.SetToggle(parts[1], parts[2] == "on"); break;
                    case "slider": Host.SetSlider(parts[1], F(parts[2])); break;
                    case "press": Host.MouseDown(Point(parts)); break;
                    case "drag": Host.MouseMove(Point(parts), 3); break;
                    case "release": Host.MouseUp(); break;
                    case "presscell": Host.MouseDown(Cell(parts)); break;
                    case "dragcell": Host.MouseMove(Cell(parts), 3); break;
                    case "screen": Console.Write(Host.Screen()); break;
                    case "quit": return 0;
                    default: Console.WriteLine("? frames N | until X [N] | click X | type X text | toggle X on|off | slider X v | press x y | drag x y | release | presscell c r | dragcell c r | screen | quit"); break;
                }
            }
            catch (Exception e) when (e is InvalidOperationException or FormatException or IndexOutOfRangeException)
            {
                Console.WriteLine("! " + e.Message);
            }
        }
        return 0;
    }

    static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);
    static Vector2 Point(string[] parts) => new Vector2(F(parts[1]), F(parts[2]));
    // BoardController reads cell (x, y) at world point (x, -y).
    static Vector2 Cell(string[] parts) => Host.WorldToScreen(new Vector3(F(parts[1]), -F(parts[2])));
}
