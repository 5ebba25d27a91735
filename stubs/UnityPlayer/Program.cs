// Stand-in for the Unity player: does what the player does with the start scene. It loads the
// scripts' assembly Assembly-CSharp, creates the scene object that carries the class named Main
// (found by name, as the engine finds it), and runs frames through the engine stand-in, the log
// going to the console. After the frames it closes as the player does (Application.Quit, which
// sends OnApplicationQuit), and exits non-zero when any exception was logged.
//   UnityPlayer [--frames N] [--dt SECONDS] [--data FOLDER] [--input FILE]
// A frame lasts --dt of game time and as long on the clock: the player waits out what is left of
// it, so timers and replies from a server come in their real order. --data is the game's data
// folder, where its Resources are (Application.dataPath); by default src/Assets under the working
// directory, as the editor plays the project's Assets folder. --input is the player's input
// script: a step a line, "at FRAME STEP", run once FRAME frames have run; STEP is a step of
// PlayerInput in stubs/NGUI (tap PATH, type PATH TEXT, screen); blank lines and # lines are skipped.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Debug = UnityEngine.Debug;

static class Program
{
    static int Main(string[] args)
    {
        int frames = 100;
        float dt = 1f / 30f;
        string data = System.IO.Path.Combine("src", "Assets");
        string input = null;
        for (int i = 0; i + 1 < args.Length; i++)
        {
            if (args[i] == "--frames") frames = int.Parse(args[++i], CultureInfo.InvariantCulture);
            else if (args[i] == "--dt") dt = float.Parse(args[++i], CultureInfo.InvariantCulture);
            else if (args[i] == "--data") data = args[++i];
            else if (args[i] == "--input") input = args[++i];
        }
        List<KeyValuePair<int, string>> steps = new List<KeyValuePair<int, string>>();
        if (input != null)
            foreach (string line in System.IO.File.ReadAllLines(input))
            {
                string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0 || words[0].StartsWith("#")) continue;
                if (words.Length < 3 || words[0] != "at" || !int.TryParse(words[1], out int at))
                {
                    Console.Error.WriteLine("Input script " + input + ": not a step: " + line);
                    return 1;
                }
                steps.Add(new KeyValuePair<int, string>(at, words[2]));
            }
        if (System.IO.Directory.Exists(data)) Environment.SetEnvironmentVariable("UNITY_DATA_PATH", data);
        Type main = Assembly.Load("Assembly-CSharp").GetType("Main", false);
        if (main == null || !typeof(MonoBehaviour).IsAssignableFrom(main))
        {
            Console.Error.WriteLine("Main is not in the assembly Assembly-CSharp: nothing to start.");
            return 1;
        }
        // Exceptions count whether the engine logged them or the scripts caught and logged them as
        // errors ("... Exception: ...").
        int errors = 0;
        Debug.logged += (text, type) =>
        {
            if (type == LogType.Exception || (type == LogType.Error && text.Contains("Exception: "))) errors++;
        };
        GameObject go = new GameObject("Main");
        go.AddComponent(main);
        Stopwatch clock = Stopwatch.StartNew();
        for (int f = 0; f < frames && !Application.isQuitting; f++)
        {
            for (int i = 0; i < steps.Count; i++) if (steps[i].Key == f) PlayerInput.RunLine(steps[i].Value);
            PlayerLoop.RunFrame(dt);
            int wait = (int)((f + 1) * dt * 1000.0 - clock.ElapsedMilliseconds);
            if (wait > 0) Thread.Sleep(wait);
        }
        // The player closes after its frames, and closing sends OnApplicationQuit.
        Application.Quit();
        Console.WriteLine("Player: ran " + Time.frameCount + " frames, " + errors + " exceptions.");
        return errors == 0 ? 0 : 1;
    }
}
