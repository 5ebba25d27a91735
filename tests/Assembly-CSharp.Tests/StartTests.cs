using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using LittleEmpire2;
using LittleEmpire2.GameLogic.GameState;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class StartTests
    {
        // The repository's folder, from where this file was compiled.
        static string RepoRoot([CallerFilePath] string file = "")
        {
            return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(file), "..", ".."));
        }

        [Fact]
        public void StartSceneReachesBundleDownLoadStateWithNoException()
        {
            // As the player stand-in does: the game's data is src/Assets, what it writes goes to a
            // folder of its own.
            Environment.SetEnvironmentVariable("UNITY_DATA_PATH", Path.Combine(RepoRoot(), "src", "Assets"));
            Environment.SetEnvironmentVariable("UNITY_PLAYER_DATA", Path.Combine(Path.GetTempPath(), "start-test-" + Guid.NewGuid().ToString("N")));
            var exceptions = new List<string>();
            Debug.logged += (text, type) =>
            {
                if (type == LogType.Exception || (type == LogType.Error && text.Contains("Exception: "))) exceptions.Add(text);
            };

            Type main = Assembly.Load("Assembly-CSharp").GetType("Main", true);
            new GameObject("Main").AddComponent(main);
            for (int f = 0; f < 100; f++) PlayerLoop.RunFrame(1f / 30f);

            Assert.Empty(exceptions);
            Assert.NotNull(App.Instance);
            Assert.NotNull(App.Game);
            Assert.IsType<BundleDownLoadState>(App.Game.GameStateMgr.ActiveState);
        }
    }
}
