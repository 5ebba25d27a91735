using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using LittleEmpire2;
using LittleEmpire2.Base.Network.Http;
using LittleEmpire2.Deployment;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.UI;
using rpc;
using UnityEngine;
using Xunit;

// The program lives in static state (App, the player loop, the engine's objects): tests that start
// it must not run side by side.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AssemblyCSharp.Tests
{
    /// <summary>
    /// The program as the player starts it, in this process, with the game server's stand-in
    /// answering on this machine: started once and logged in with the quick login, then left in the
    /// city state, whose scene is not in the project. The city's frames are built as
    /// BuildingState.InitGUI builds them, so the jobs behind the scene run from their frames'
    /// messages on. The tests share it (the program lives in static state).
    /// </summary>
    public sealed class GameClient
    {
        public const float Frame = 1f / 30f;

        // Started once; a start that failed fails every test that needs it.
        static readonly Lazy<GameClient> shared = new Lazy<GameClient>(() => new GameClient());

        public static GameClient Shared
        {
            get { return shared.Value; }
        }

        public readonly GameServer.Server Server;
        /// <summary>Exceptions the program logged, caught ones included.</summary>
        public readonly List<string> Exceptions = new List<string>();
        public readonly List<string> Log = new List<string>();

        public static string RepoRoot([CallerFilePath] string file = "")
        {
            return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(file), "..", ".."));
        }

        GameClient()
        {
            Environment.SetEnvironmentVariable("UNITY_DATA_PATH", Path.Combine(RepoRoot(), "src", "Assets"));
            Environment.SetEnvironmentVariable("UNITY_PLAYER_DATA", Path.Combine(Path.GetTempPath(), "game-client-" + Guid.NewGuid().ToString("N")));
            Server = new GameServer.Server("http://127.0.0.1:" + FreePort() + "/");
            Server.Start();
            // The settings point the client at this machine's server.
            DeployManager.Server.Urls = new[] { Server.Url };
            Debug.logged += (text, type) =>
            {
                Log.Add(text);
                if (type == LogType.Exception || (type == LogType.Error && text.Contains("Exception: "))) Exceptions.Add(text);
            };

            Main main = new GameObject("Main").AddComponent<Main>();
            RunUntil(() => App.Instance != null && App.Game.GameStateMgr.ActiveState is LoginState && App.Game.GUIFrameMgr.IsActive(100), 20);
            Send(new GUIMsg("QuickLogin"));
            RunUntil(() => App.Game.GameStateMgr.ActiveState is BuildingState, 20);
            // BuildingState.Enter stops at its first lookup of the city scene's objects; the frames
            // it would build next are built as its InitGUI builds them. Main quits on that error
            // (after a while, and when the server has its report): with the scene it would not.
            main.CancelInvoke("ForceQuitOnError");
            LittleEmpire2.GameLogic.HttpMsgHandle.HttpErrorReportHandler.ReportCallback = null;
            Exceptions.Clear();
            typeof(BuildingState).GetMethod("InitGUI", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(App.Game.GameStateMgr.ActiveState, null);
            RunFrames(2);
        }

        static int FreePort()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        public void RunFrames(int count)
        {
            for (int i = 0; i < count; i++) PlayerLoop.RunFrame(Frame);
        }

        /// <summary>Runs frames, as the player does on the clock, until the condition holds.</summary>
        public void RunUntil(Func<bool> condition, double seconds = 10)
        {
            DateTime end = DateTime.UtcNow.AddSeconds(seconds);
            while (!condition())
            {
                if (DateTime.UtcNow > end) throw new TimeoutException("Condition not met; last log lines:\n" + string.Join("\n", Log.Skip(Math.Max(0, Log.Count - 15))));
                PlayerLoop.RunFrame(Frame);
                Thread.Sleep(2);
            }
        }

        /// <summary>Sends a message as a button of a view does, through the frames' message manager.</summary>
        public void Send(GUIMsg msg)
        {
            App.Game.GUIFrameMgr.GUIMsgMgr.SendMsg(msg);
        }

        public int ReceivedCount
        {
            get { lock (Server.Received) return Server.Received.Count; }
        }

        /// <summary>
        /// The requests of the action that the server received since mark (a ReceivedCount), once
        /// the client has sent all it had queued and handled the replies.
        /// </summary>
        public List<PBBaseMessage> Requests(PBBaseMessage.Action action, int mark)
        {
            lock (Server.Received)
                return Server.Received.Skip(mark).OfType<PBBaseMessage>().Where(m => m.action == action).ToList();
        }

        /// <summary>
        /// Runs until the server has received a request of the action (after mark) and the client
        /// has handled its reply, and returns the request.
        /// </summary>
        public PBBaseMessage WaitFor(PBBaseMessage.Action action, int mark, double seconds = 10)
        {
            RunUntil(() => Requests(action, mark).Count > 0 && App.HttpManager.State == HttpManagerBase.SendingState.Idle, seconds);
            RunFrames(2);
            return Requests(action, mark).Last();
        }
    }
}
