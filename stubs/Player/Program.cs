// Stand-in for the Unity player: sets up the engine stand-in (paths, frame step, scene order), loads Scene_Logo,
// runs frames, and takes typed commands on standard input (see Help below). Debug.Log lines go to stdout.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

static class Program
{
    const string Help = @"commands:
  frames N                  run N frames
  wait <name|path> [N]      run frames until the object is active (at most N, default 900)
  click <name|path>         click a button
  type <name|path> <text>   type into an input field
  toggle <name|path> on|off set a toggle
  slider <name|path> <v>    set a slider
  press <x> <y> | press <name|path>          press and release the mouse (screen point or an object)
  drag <x1> <y1> <x2> <y2> | drag <from> <to> press, move, release (screen points or objects)
  screen                    print the active scene, its active objects and their texts
  quit";

    static int Main(string[] args)
    {
        string Arg(string name, string dflt) { int i = Array.IndexOf(args, name); return i >= 0 && i + 1 < args.Length ? args[i + 1] : dflt; }
        Host.AssetsRoot = Arg("--assets", FindAssets());
        Host.PersistentDataPath = Arg("--data", Path.Combine(Directory.GetCurrentDirectory(), "player-data"));
        Host.FrameStep = float.Parse(Arg("--step", "0.0333333"), CultureInfo.InvariantCulture);
        Host.PaceToRealTime = args.Contains("--realtime");
        Host.SceneOrder = Enum.GetNames(typeof(LoadSceneManager.Scene)).ToList();
        Host.LoadFirstScene(LoadSceneManager.Scene.Scene_Logo.ToString());
        Host.RunFrames(int.Parse(Arg("--frames", "1")));
        Console.WriteLine("ready (type 'help')");

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            var p = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            if (p.Length == 0) continue;
            try
            {
                switch (p[0])
                {
                    case "frames": Host.RunFrames(int.Parse(p[1])); break;
                    case "wait":
                        var n = p.Length > 2 ? int.Parse(p[2]) : 900;
                        if (!Host.RunUntil(() => Host.Find(p[1]) != null, n)) Console.WriteLine($"! '{p[1]}' did not appear in {n} frames");
                        break;
                    case "click": Host.Click(p[1]); Host.RunFrames(1); break;
                    case "type": Host.Type(p[1], p.Length > 2 ? p[2] : ""); Host.RunFrames(1); break;
                    case "toggle": Host.SetToggle(p[1], p.Length < 3 || p[2] != "off"); Host.RunFrames(1); break;
                    case "slider": Host.SetSlider(p[1], float.Parse(p[2], CultureInfo.InvariantCulture)); Host.RunFrames(1); break;
                    case "press": { var at = Points(line, 1)[0]; Host.MouseDown(at); Host.MouseUp(); break; }
                    case "drag": { var pts = Points(line, 2); Host.Drag(pts[0], pts[1]); break; }
                    case "screen": Console.Write(Host.Screen()); break;
                    case "help": Console.WriteLine(Help); break;
                    case "quit": case "exit": return 0;
                    default: Console.WriteLine("! unknown command (type 'help')"); break;
                }
            }
            catch (Exception e) when (e is InvalidOperationException || e is FormatException || e is IndexOutOfRangeException)
            {
                Console.WriteLine("! " + e.Message);
            }
        }
        return 0;
    }

    /// <summary>Screen points from the command: numbers "x y ..." or object names/paths (their world position through Camera.main).</summary>
    static Vector2[] Points(string line, int count)
    {
        var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries).Skip(1).ToArray();
        if (words.Length == count * 2 && words.All(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out _)))
            return Enumerable.Range(0, count).Select(i => new Vector2(float.Parse(words[2 * i], CultureInfo.InvariantCulture), float.Parse(words[2 * i + 1], CultureInfo.InvariantCulture))).ToArray();
        if (words.Length != count) throw new FormatException($"expected {count} object(s) or {count * 2} numbers");
        return words.Select(w => Host.Find(w) ?? throw new InvalidOperationException($"No active object '{w}'"))
            .Select(go => Host.WorldToScreen(go.transform.position)).ToArray();
    }

    /// <summary>005_MiveVel/Assets, looked for above the working directory and the program.</summary>
    static string FindAssets()
    {
        foreach (var start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
            for (var d = new DirectoryInfo(start); d != null; d = d.Parent)
            {
                var a = Path.Combine(d.FullName, "005_MiveVel", "Assets");
                if (Directory.Exists(a)) return a;
            }
        return Path.Combine(Directory.GetCurrentDirectory(), "005_MiveVel", "Assets");
    }
}
