// Stand-in for the Unity player: does what the player does with the start scene. It loads the
// scripts' assembly Assembly-CSharp, creates the scene object that carries the class named Main
// (found by name, as the engine finds it), and runs frames through the engine stand-in, the log
// going to the console. After the frames it closes as the player does (Application.Quit, which
// sends OnApplicationQuit), and exits non-zero when any exception was logged.
//   UnityPlayer [--frames N] [--dt SECONDS] [--data FOLDER]
// --data is the game's data folder, where its Resources are (Application.dataPath); by default
// src/Assets under the working directory, as the editor plays the project's Assets folder.
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

static class Program
{
    static int Main(string[] args)
    {
        int frames = 100;
        float dt = 1f / 30f;
        string data = System.IO.Path.Combine("src", "Assets");
        for (int i = 0; i + 1 < args.Length; i++)
        {
            if (args[i] == "--frames") frames = int.Parse(args[++i], CultureInfo.InvariantCulture);
            else if (args[i] == "--dt") dt = float.Parse(args[++i], CultureInfo.InvariantCulture);
            else if (args[i] == "--data") data = args[++i];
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
        for (int f = 0; f < frames && !Application.isQuitting; f++) PlayerLoop.RunFrame(dt);
        // The player closes after its frames, and closing sends OnApplicationQuit.
        Application.Quit();
        Console.WriteLine("Player: ran " + Time.frameCount + " frames, " + errors + " exceptions.");
        return errors == 0 ? 0 : 1;
    }
}
