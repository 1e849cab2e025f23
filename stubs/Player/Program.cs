/*
 * Stand-in for the Unity player (the engine's host part): sets up the engine stand-in (Assets folder,
 * persistent-data folder, frame step, scene order), loads the first scene (Scene_Logo), runs frames and
 * takes typed commands on standard input. Debug.Log lines are printed as they come.
 *
 * Start: dotnet run --project stubs/Player [-- --data DIR] [--assets DIR] [--step SECONDS] [--frames N] [--no-pace]
 *        (DIR defaults to $MIVEVEL_DATA, else ./persistent; --frames = frames run before the first command)
 * Commands (one a line; '#' starts a comment): see Help below. Buttons run the listeners their placeholder wires
 * ("path: Button -> Target.Method(arg)"); `call <object> <Method> [arg]` runs a method a placeholder doesn't wire yet.
 * A new user's session from the start to the lobby: new-user.txt.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Player
{
    public const string Help = @"frames N                  run N frames
until <name|path> [N]     run frames until the object is active (at most N, default 600)
wait <text>               run frames until the screen shows the text (at most 600)
waitlog <text>            run frames until a Debug.Log line with the text is printed (at most 600)
click <name|path>         click a Button (its onClick listeners)
call <name|path> <Method> [arg]   call a script method on the object, as an editor-wired button does
                          (arg: an object name for a GameObject parameter, else text/number/enum name)
type <name|path> <text>   type into an InputField      toggle <name|path> on|off      slider <name|path> <v>
press X Y | drag X Y | release   mouse at screen pixels (the puzzle board)
presscell C R | dragcell C R     the same at board cell (column C, row R)
screen                    the active scene, its active objects and texts
quit
<name|path>[n]            the n-th (from 1) of several active objects with that name or path, in the order
                          `screen` lists them, e.g. click Item_Child(Clone)[1]";

    static int Main(string[] args)
    {
        string Arg(string name, string fallback) { int i = Array.IndexOf(args, name); return i >= 0 && i + 1 < args.Length ? args[i + 1] : fallback; }
        Start(Arg("--data", Environment.GetEnvironmentVariable("MIVEVEL_DATA") ?? "persistent"), Arg("--assets", null),
              F(Arg("--step", "0.05")), !args.Contains("--no-pace"));
        Host.RunFrames(int.Parse(Arg("--frames", "1")));
        string line;
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
        {
            if (line.Trim() == "quit") break;
            var answer = Do(line);
            if (answer.Length > 0) Console.WriteLine(answer.TrimEnd('\n'));
        }
        return 0;
    }

    /// <summary>Sets up the engine stand-in and loads Scene_Logo.</summary>
    public static void Start(string dataFolder, string assetsFolder = null, float frameStep = 0.05f, bool paceToRealTime = true)
    {
        Host.AssetsRoot = assetsFolder ?? typeof(Player).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().First(a => a.Key == "AssetsFolder").Value;
        Host.PersistentDataPath = dataFolder;
        Host.FrameStep = frameStep;
        Host.PaceToRealTime = paceToRealTime;
        Host.Platform = RuntimePlatform.Android;   // the game is a mobile game
        Host.SceneOrder = Enum.GetNames(typeof(LoadSceneManager.Scene)).ToList();
        Host.LoadFirstScene(nameof(LoadSceneManager.Scene.Scene_Logo));
    }

    /// <summary>Runs one command line; returns what it prints ("" for none).</summary>
    public static string Do(string line)
    {
        var parts = line.Split('#')[0].Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 0) return "";
        try
        {
            switch (parts[0])
            {
                case "frames": Host.RunFrames(int.Parse(parts[1])); return "";
                case "until": return Host.RunUntil(() => Host.Find(parts[1]) != null, parts.Length > 2 ? int.Parse(parts[2]) : 600) ? "ok" : "! not there: " + parts[1];
                case "wait": var text = line.Split('#')[0].Trim().Substring(4).Trim();
                    return Host.RunUntil(() => Host.Screen().Contains(text), 600) ? "ok" : "! not on the screen: " + text;
                case "waitlog": var from = Host.Log.Count; var logged = line.Split('#')[0].Trim().Substring(7).Trim();
                    return Host.RunUntil(() => Host.Log.Skip(from).Any(l => l.Contains(logged)), 600) ? "ok" : "! not logged: " + logged;
                case "click": Host.Click(parts[1]); return "";
                case "call": return Call(parts[1], parts[2].Split(' ', 2));
                case "type": Host.Type(parts[1], parts.Length > 2 ? parts[2] : ""); return "";
                case "toggle": Host.SetToggle(parts[1], parts[2] == "on"); return "";
                case "slider": Host.SetSlider(parts[1], F(parts[2])); return "";
                case "press": Host.MouseDown(new Vector2(F(parts[1]), F(parts[2]))); return "";
                case "drag": Host.MouseMove(new Vector2(F(parts[1]), F(parts[2])), 3); return "";
                case "release": Host.MouseUp(); return "";
                case "presscell": Host.MouseDown(Cell(parts)); return "";
                case "dragcell": Host.MouseMove(Cell(parts), 3); return "";
                case "screen": return Host.Screen();
                default: return Help;
            }
        }
        catch (Exception e) when (e is InvalidOperationException or FormatException or IndexOutOfRangeException or MissingMethodException or ArgumentException or InvalidCastException)
        {
            return "! " + e.Message;
        }
    }

    static string Call(string target, string[] methodAndArg)
    {
        var go = Host.Find(target) ?? throw new InvalidOperationException($"No active object '{target}'");
        foreach (var c in go.GetComponentsInChildren<MonoBehaviour>(true).Where(x => x.gameObject == go))
        {
            var m = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(x => x.Name == methodAndArg[0] && x.GetParameters().Length == methodAndArg.Length - 1);
            if (m == null) continue;
            var args = m.GetParameters().Select(p => p.ParameterType == typeof(GameObject)
                ? Host.Find(methodAndArg[1]) ?? throw new InvalidOperationException($"No active object '{methodAndArg[1]}'")
                : p.ParameterType.IsEnum ? Enum.Parse(p.ParameterType, methodAndArg[1])
                : Convert.ChangeType(methodAndArg[1], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
            try { m.Invoke(c, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); } // as Unity logs a handler's exception
            return "";
        }
        throw new MissingMethodException($"No script on '{target}' has {methodAndArg[0]} with {methodAndArg.Length - 1} argument(s)");
    }

    static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);
    // BoardController reads cell (x, y) at world point (x, -y).
    static Vector2 Cell(string[] parts) => Host.WorldToScreen(new Vector3(F(parts[1]), -F(parts[2])));
}
