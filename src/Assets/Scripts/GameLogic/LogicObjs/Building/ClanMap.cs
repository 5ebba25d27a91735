/*
 * While enabled, takes over the camera and input for a clan map view and places a hero marker on
 * each of up to fifteen child bases. OnEnable saves the camera pose, applies a fixed constraint,
 * installs ClanMapOperationMgr, flies the camera along a Bezier curve and hides the BuildingState
 * root when it arrives, and listens for "BackFromClan". BackFromClan shows the root again, flies
 * back to the saved pose and then calls LeaveClanMap on the state. OnDisable unregisters, resets
 * the constraint and operation manager, and destroys the markers. ClanMapInfo and ClanPlayer carry
 * player data taken from protobuf messages or filled with random values.
 */
using System.Linq;
using System.Collections.Generic;
using Assets.Scripts.GameLogic.Operation;
using LittleEmpire2.GameLogic.Camera;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.Operation;
using UnityEngine;
using LittleEmpire2.GameLogic;
using LittleEmpire2;

namespace Assets.Scripts.GameLogic.LogicObjs.Building
{
    public class ClanMap : MonoBehaviour
    {
        public static readonly Vector3 cameraPosition = new Vector3(-270, -145, 270);
        public static readonly Quaternion cameraRotation = Quaternion.Euler(30, 135, 0);
        /// <summary>
        /// Shared by the flight in and the flight back, with only the end pose differing.
        /// </summary>
        static readonly Vector3 controlPoint = new Vector3(-270, 100, 270);

        Transform[] bases;

        public Transform[] Bases
        {
            get { return bases; }
        }

        /// <summary>
        /// Camera pose saved in OnEnable, used as the target of the flight back.
        /// </summary>
        Vector3 originPosition;
        Quaternion originRotation;

        /// <summary>
        /// Built once when the class is first used and applied on every OnEnable.
        /// </summary>
        static readonly NormalCamAI.Constrain constrain = LoadConstrain();
        List<ShowingHero> showingHeros = new List<ShowingHero>();

        static NormalCamAI.Constrain LoadConstrain()
        {
            // The base bound becomes a rect from (-240, 160) sized 80 by 80, the plane is
            // horizontal through (-200, -200, 200), and the camera height is held between -165 and
            // -125.
            var x = -200;
            var z = -200;
            var y = 200;
            var r = 40;
            return new NormalCamAI.Constrain
            {
                CameraMaxY = cameraPosition.y + 20,
                CameraMinY = cameraPosition.y - 20,
                cameraBaseBound = new Rect(x - r, y -r, r * 2, r * 2),
                plane = new Plane(Vector3.up, new Vector3(x, z, y)),
            };
        }

        void OnEnable()
        {
            var ai = App.Game.LogicSceneMgr.Camera.CameraAI as NormalCamAI;
            originPosition = ai.Camera.Position;
            originRotation = ai.Camera.Rotation;
            ai.SetConstrain(constrain);

            App.Game.LogicSceneMgr.OperationMgr = new ClanMapOperationMgr();

            ai.BezierLerpTo(cameraPosition, cameraRotation, controlPoint, 1, () =>
                                                                                 {
                                                                                     var state = App.Game.GameStateMgr.ActiveState as BuildingState;
                                                                                     // The completion callback assumes the active state
                                                                                     // is still a BuildingState.
                                                                                     state.root.gameObject.SetActive(false);
                                                                                 });

            App.Game.EventMgr.RegisterHandler("BackFromClan", BackFromClan);
        }

        void OnDisable()
        {
            App.Game.EventMgr.UnRegisterHandler("BackFromClan", BackFromClan);
            var ai = App.Game.LogicSceneMgr.Camera.CameraAI as NormalCamAI;
            if (ai != null)
            {
                ai.ResetConstrain();
            }

            if (App.Game.GameStateMgr.ActiveState is BuildingState)
            {
                App.Game.LogicSceneMgr.OperationMgr = new BuildingOperationMgr();
            }

            foreach (var v in showingHeros)
            {
                v.Destroy();
            }
            showingHeros.Clear();
        }

        public void Refresh(ClanMapInfo mapInfo)
        {
            // Bases are looked up once, as children "Base1" to "Base15"; a missing child leaves a
            // null entry.
            if (bases == null)
            {
                bases = new Transform[15];
                for (int i = 0; i < bases.Length; i++)
                {
                    bases[i] = transform.FindChild("Base" + (i + 1));
                }
            }

            ClanPlayer[] c;
            if (mapInfo != null)
            {
                c = mapInfo.Players;
            }
            else
            {
                c = new ClanPlayer[0];
            }

            // Grows the marker list to the player count but never past the number of bases, so 20
            // players yield 15 markers and the shrink loop below leaves them alone.
            while (showingHeros.Count < c.Length && showingHeros.Count < bases.Length)
            {
                showingHeros.Add(new ShowingHero(bases[showingHeros.Count]));
            }

            // Removes markers from the end when there are fewer players, so going from 5 players
            // to 3 destroys the last two.
            while (showingHeros.Count > c.Length)
            {
                showingHeros[showingHeros.Count - 1].Destroy();
                showingHeros.RemoveAt(showingHeros.Count - 1);
            }

            for (var i = 0; i < showingHeros.Count; i++)
            {
                // Copied so each callback keeps its own index; the for variable is shared by all
                // iterations.
                var index = i;
                showingHeros[i].Refresh(c[i], () =>
                                                  {
                                                      if (OnHeroClick != null)
                                                      {
                                                          OnHeroClick(index); 
                                                      }
                                                  });
            }
        }

        /// <summary>
        /// Raised with the base index of the clicked marker; nothing happens when no handler is
        /// attached.
        /// </summary>
        public event System.Action<int> OnHeroClick;

        public void BackFromClan(LittleEmpire2.GameLogic.GameEvent.Event e)
        {
            var state = App.Game.GameStateMgr.ActiveState as BuildingState;
            state.root.gameObject.SetActive(true);
            var ai = App.Game.LogicSceneMgr.Camera.CameraAI as NormalCamAI;
            ai.BezierLerpTo(originPosition, originRotation, controlPoint, 1, () => state.LeaveClanMap());
        }
    }

    public class ClanMapInfo
    {
        private ClanPlayer[] players;

        public ClanPlayer[] Players
        {
            get { return players; }
            set { players = value; }
        }

        public ClanMapInfo()
        {
        }

        public ClanMapInfo(view.PBAllianceWarStatus pbInfo)
        {
            // One ClanPlayer per protobuf player, in the same order, which is the order markers
            // are assigned to bases.
            players = new ClanPlayer[pbInfo.players.Count];
            for (int i = 0; i < players.Length; i++)
            {
                players[i] = new ClanPlayer(pbInfo.players[i]);
            }
        }

        public void FakeData()
        {
            // UnityEngine.Random.Range with ints excludes the maximum, so this gives 1 to 14
            // players.
            players = new ClanPlayer[Random.Range(1, 15)];
            for (int i = 0; i < players.Length; i++)
            {
                players[i] = new ClanPlayer();
                players[i].FakeData();
            }
        }
    }

    public class ClanPlayer
    {
        /// <summary>
        /// Compared against real time since startup; at its default of 0, IsInCD is false.
        /// </summary>
        private float availableTime;

        public long UserId { get; private set; }

        public int Hp { get; private set; }

        public int HeroType { get; private set; }

        public int Level { get; private set; }

        public string Name { get; private set; }

        public ClanPlayer(view.PBWarPlayerInfo pbInfo)
        {
            UserId = pbInfo.userId;
            Hp = pbInfo.hp;
            // Takes the first heroinfo entry, so the message must list at least one.
            HeroType = pbInfo.heroinfo[0];
            Level = pbInfo.level;
            Name = pbInfo.name;
        }

        public ClanPlayer()
        {

        }

        public bool IsInCD
        {
            get { return availableTime > Time.realtimeSinceStartup; }
        }

        public void FakeData()
        {
            UserId = Random.Range(1, 10000);
            // Gives Hp 0 to 2 and Level 10 to 49, both upper bounds excluded.
            Hp = Random.Range(0, 3);
            HeroType = 20000057;
            Level = Random.Range(10, 50);
            Name = "Hero" + Random.Range(0, 10000);
        }

        void SetCD(float cd)
        {
            // Starts a cooldown lasting cd seconds of real time from now.
            availableTime = Time.realtimeSinceStartup + cd;
        }
    }
}
