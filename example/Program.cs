// The example host: opens the logo scene, lets the logo start the game, then reads one player
// action a line from standard input and prints what each action changed. An argument, if given,
// is the player's data folder.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    const string Help = "actions: click <name|path>, set <name|path> <value>, press <key>, hold <key>, release <key>, " +
        "leftclick, rightclick, wait <frames>, show <name|path>, quit";

    public static void Main(string[] args)
    {
        // The data folder is set before any scene is built, so every file read or written later
        // uses the folder from the argument.
        if (args.Length > 0) Application.persistentDataPath = args[0];
        Scenes.Register();
        SceneManager.LoadScene("Logo");
        // Runs 30 frames of the logo scene before the load is started directly below.
        Engine.Frames(30);
        // The logo's animation ends by starting the load of the game.
        GameObject.Find("Logo").GetComponent<LoadingPercent>().LogoToInGame();
        // Waits at most 100 frames for InGame to become active. If it never does, the host carries
        // on with whatever scene is active.
        for (int i = 0; i < 100 && SceneManager.activeScene != "InGame"; i++) Engine.Frame();
        Engine.Frame();
        Console.WriteLine("Scene " + SceneManager.activeScene + " opened. " + Help);
        foreach (var message in Debug.Lines) Console.WriteLine("  log: " + message);
        Console.WriteLine(Describe("StartMenu"));

        // The snapshot and the log count are the baseline for the first action. Each pass prints
        // only the differences from them and then moves them forward.
        var before = Host.Snapshot();
        int logged = Debug.Lines.Count;
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // The line splits into at most three words, so the third word keeps the rest: "set
            // Volume 0.5 x" gives "set", "Volume" and "0.5 x". Lines that are empty or start with
            // # are skipped without an echo.
            string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#")) continue;
            Console.WriteLine("> " + line.Trim());
            try
            {
                // Act returns false only for quit, which ends Main before any changes are printed.
                if (!Act(words)) return;
            }
            catch (Exception e)
            {
                // A failed action, such as an unknown object, key name or number, is reported and
                // the loop goes on. Changes it made before failing are still printed below.
                Console.WriteLine("  cannot do that: " + e.Message);
            }
            var after = Host.Snapshot();
            // A key counts as changed when it is new or its value differs. Keys that have
            // disappeared from the snapshot are not reported.
            var changes = after.Where(x => !before.TryGetValue(x.Key, out var old) || old != x.Value).ToList();
            foreach (var changed in changes.Take(40)) Console.WriteLine("  " + changed.Key + ": " + changed.Value);
            if (changes.Count > 40) Console.WriteLine("  ... and " + (changes.Count - 40) + " more changes");
            foreach (var message in Debug.Lines.Skip(logged)) Console.WriteLine("  log: " + message);
            before = after;
            logged = Debug.Lines.Count;
        }
    }

    static string Describe(string path)
    {
        var go = Host.Find(path);
        if (go == null) throw new ArgumentException("no object " + path);
        string root = Host.PathOf(go);
        // The listing holds the object and every object whose path starts with its path plus "/".
        // Paths are shown relative, so "InGame/StartMenu/BtnLoad" under "InGame/StartMenu" is
        // shown as "BtnLoad".
        return string.Join("\n  ", Engine.AllObjects(true).Where(x => x == go || Host.PathOf(x).StartsWith(root + "/"))
            .Select(x => (x == go ? go.name : Host.PathOf(x).Substring(root.Length + 1)) + ": " + Host.Describe(x)));
    }

    static bool Act(string[] words)
    {
        // With the split limited to three words, the target is everything after the action, so
        // "click Btn Load" targets "Btn Load". The target is null when there is no second word.
        string target = words.Length > 1 ? string.Join(" ", words.Skip(1)) : null;
        switch (words[0])
        {
            case "click":
                if (!Host.Click(target)) Console.WriteLine("  " + target + " cannot be clicked");
                break;
            case "set":
                // set reads words[1] directly, so a bare "set" throws here and the main loop
                // reports it. A missing value becomes an empty string.
                Host.Set(words[1], words.Length > 2 ? words[2] : "");
                break;
            case "press":
                // The key name is parsed without regard to case, so "escape" gives KeyCode.Escape.
                // One frame then runs so the game can see the key.
                Input.Press(Enum.Parse<KeyCode>(target, true));
                Engine.Frame();
                break;
            case "hold":
            case "release":
                // hold and release share one call, with the flag telling which one it is.
                Input.Hold(Enum.Parse<KeyCode>(target, true), words[0] == "hold");
                Engine.Frame();
                break;
            case "leftclick":
            case "rightclick":
                // leftclick passes mouse button 0 and rightclick passes 1, then one frame runs.
                Input.ReleaseMouse(words[0] == "leftclick" ? 0 : 1);
                Engine.Frame();
                break;
            case "wait":
                Engine.Frames(int.Parse(target));
                break;
            case "show":
                Console.WriteLine("  " + Describe(target));
                break;
            case "quit":
                Engine.Quit();
                Console.WriteLine("  quit; the player's data folder is " + Application.persistentDataPath);
                return false;
            default:
                Console.WriteLine("  " + Help);
                break;
        }
        return true;
    }
}
