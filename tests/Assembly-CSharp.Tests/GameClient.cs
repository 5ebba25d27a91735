using System;
using System.Collections;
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
using LittleEmpire2.Base.ResMgr;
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
    /// city state, whose scene is not in the project: blank objects stand in for the scene's, so
    /// that the state's own Enter builds the city (its camera, frames, terrain, pathfinding and the
    /// player's buildings). The tests share it (the program lives in static state).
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

            new GameObject("Main").AddComponent<Main>();
            RunUntil(() => App.Instance != null && App.Game.GameStateMgr.ActiveState is LoginState && App.Game.GUIFrameMgr.IsActive(100), 20);
            CityScene();
            PlayerInput.Tap("AccountQuickLoginUI(Clone)/QuickLogin");
            RunUntil(() => App.Game.GameStateMgr.ActiveState is BuildingState, 20);
            RunFrames(2);
        }

        /// <summary>
        /// The city scene's objects (the engine scene "zhucheng" is not in the project): blank, by
        /// the names and paths that BuildingState.Enter and its steps find, with the components they
        /// read. Kept across the scene loads, as the loaded scene would hold them.
        /// </summary>
        void CityScene()
        {
            GameObject scene = new GameObject("ROOT");
            UnityEngine.Object.DontDestroyOnLoad(scene);
            GameObject camera = SceneObject(scene, "Main Camera");
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();
            SceneObject(scene, "TempCamera");
            SceneObject(scene, "root/zhucheng");
            SceneObject(scene, "root/APath/GlobalPanel");
            GameObject path = SceneObject(scene, "root/APath");
            path.AddComponent<AstarPath>();
            path.AddComponent<PathfindingManager>();
            foreach (string name in new[] { "battle_anchor", "battle_island", "ocean" }) SceneObject(scene, "other/" + name);
            // The fields BuildingState enters (crusade, abyss, cross-server arena, the alliance's
            // islands).
            foreach (string name in new[] { "root/CrusadeField/AirboatAnchor", "root/AbyssField", "root/Arena", "root/AllianceAdventureField/Island" }) SceneObject(scene, name);
            SceneObject(scene, "env");
            // The city's clock, which ticks the data systems' countdowns each second.
            SceneObject(scene, "TimeCtl").AddComponent<XDataTimeCtl>();
            // The camera of the scene's UI: NGUI's events reach the views through it (InitCam's
            // UICamera on the main camera only takes the building menus' layer).
            SceneObject(scene, "UI Camera").AddComponent<Camera>().gameObject.AddComponent<UICamera>();
            // The art the bundles would give the city (they are not served here): blank models and
            // textures of the buildings, of the heroes and soldiers, of the workers walking the
            // city, and the buildings' ground and shadow.
            foreach (config.PBBuildingConf building in Server.Conf.buildingConf)
                foreach (config.PBBuildingUpgradeConf level in building.upgradeConf)
                {
                    if (!ArtCache.Contains(level.model + ".prefab")) Art(level.model + ".prefab").AddComponent<MeshRenderer>().sharedMaterial = new Material((Shader)null);
                    ArtCache[level.texture + ".png"] = new Texture2D();
                    ArtCache[level.texture + "_lm.png"] = new Texture2D();
                }
            foreach (config.PBWarriorItemConf warrior in Server.Conf.newWarriorConf.warriors)
            {
                GameObject model = Art(warrior.model + ".prefab");
                model.AddComponent<SkinnedMeshRenderer>().sharedMaterial = new Material((Shader)null);
                model.AddComponent<Animator>();
                ArtCache[warrior.texture + ".png"] = new Texture2D { name = warrior.texture };
                ArtCache[warrior.texture + "_n.tga"] = new Texture2D { name = warrior.texture + "_n" };
            }
            foreach (string worker in new[] { "NewWorker1", "NewWorker2" })
            {
                GameObject model = Art(worker);
                model.AddComponent<SkinnedMeshRenderer>().sharedMaterial = new Material((Shader)null);
                model.AddComponent<Animator>();
            }
            Art("BuildingGroundPrefab").AddComponent<MeshRenderer>().sharedMaterial = new Material((Shader)null);
            Art("BuildingShadowPrefab");
        }

        /// <summary>The assets the bundles have given (BundleMgr2's cache).</summary>
        static IDictionary ArtCache
        {
            get
            {
                const BindingFlags hidden = BindingFlags.Instance | BindingFlags.NonPublic;
                object bundles = typeof(ResourceMgr).GetField("bundleMgr", hidden).GetValue(App.ResourceMgr);
                return (IDictionary)bundles.GetType().GetField("bundleAssets", hidden).GetValue(bundles);
            }
        }

        /// <summary>A blank model in the bundles' cache under the name.</summary>
        static GameObject Art(string name)
        {
            GameObject model = new GameObject(name);
            ArtCache[name] = model;
            return model;
        }

        /// <summary>The object at the path under the root, made with those on the way where missing.</summary>
        static GameObject SceneObject(GameObject root, string path)
        {
            Transform at = root.transform;
            foreach (string name in path.Split('/'))
            {
                Transform child = at.Find(name);
                if (child == null)
                {
                    child = new GameObject(name).transform;
                    child.parent = at;
                }
                at = child;
            }
            return at.gameObject;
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

        /// <summary>
        /// The program at rest in the city, on its main view, whatever an earlier test left: the
        /// replies to what it sent handled, the city's camera done with its turn round a building
        /// (the main view's buttons wait for it), the frames it left open closed and none waiting to
        /// be opened again by a return from a battle it did not fight.
        /// </summary>
        public void AtRest()
        {
            RunUntil(() => App.HttpManager.State == HttpManagerBase.SendingState.Idle);
            App.Game.GUIFrameMgr.CloseAllActiveFrm();
            App.Game.GUIFrameMgr.ClearFrameNeedRestoreStack();
            App.Game.GUIFrameMgr.Active((int)GameFrameID.MainUIFrame);
            CameraAtRest();
        }

        /// <summary>
        /// Runs until the city's camera has ended its flight or its turn round a building, while
        /// which the main view's buttons do nothing.
        /// </summary>
        public void CameraAtRest()
        {
            RunFrames(2);
            RunUntil(() => !(App.Game.LogicSceneMgr.Camera.CameraAI is LittleEmpire2.GameLogic.Camera.NormalCamAI camera)
                || (camera.CameraSurroundState == LittleEmpire2.GameLogic.Camera.NormalCamAI.SurroundState.NotSurrounding && !camera.ChangeViewBegin), 20);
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
