/*
 * Links a road or wall piece with pieces of the same kind that sit exactly one gap away along x or
 * z. Each of its four sides (top, bottom, left, right) holds one WallConnection. Initiate must run
 * first: it stores the prefab name, gap and revert flag and creates the four sides, and
 * OnResLoaded then gives each side its own rotated copy of the prefab. CollisionTest runs on
 * enable and every frame while testing is set or no test has happened yet; it drops all links and
 * rebuilds them from the building list of the active game state. Destroying the piece unlinks
 * every side and clears both flags.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LittleEmpire2.GameLogic.GameState;

namespace LittleEmpire2.GameLogic.LogicObjs.Building
{
    public class ConnectionComp : LogicObjComp
    {
        // The grid gap between the centres of two linked pieces, by connection type: roads and
        // walls are one tile wide.
        public const int CT_ROAD = 1;
        public const int CT_CITYWALL = 1;

        internal event EventHandler OnTested;
        internal WallConnection bottomTarget;
        internal WallConnection leftTarget;
        internal WallConnection rightTarget;
        /// <summary>
        /// Set by the first CollisionTest. While it is false, Update and OnEnableInternal keep
        /// testing.
        /// </summary>
        internal bool tested = false;
        /// <summary>
        /// Keeps Update testing every frame. Each test stays cheap because CollisionTest stops
        /// early when the position has not changed.
        /// </summary>
        internal bool testing = false;
        internal WallConnection topTarget;
        private Vector3 oldPosition;
        private int gap;
        private string resName;
        /// <summary>
        /// When true, every neighbour goes to the side turned 90 degrees from the plain mapping.
        /// </summary>
        private bool revert;

        public override int ID
        {
            get { return LogicObjCompID.COMPID_CONNECTION; }
        }

        public void Initiate(string resName, int gap, bool revert)
        {
            this.resName = resName;
            this.gap = gap;
            this.revert = revert;
            this.topTarget = new WallConnection(this, revert);
            this.bottomTarget = new WallConnection(this, revert);
            this.leftTarget = new WallConnection(this, revert);
            this.rightTarget = new WallConnection(this, revert);
        }

        public bool IsTopConnected()
        {
            return topTarget.target != null;
        }

        public bool IsBottomConnected()
        {
            return bottomTarget.target != null;
        }

        public bool IsLeftConnected()
        {
            return leftTarget.target != null;
        }

        public bool IsRightConnected()
        {
            return rightTarget.target != null;
        }

        /// <summary>
        /// Returns 0 to 4, counting one for each side whose target is set.
        /// </summary>
        public int GetConnectedCount()
        {
            int cnt = 0;
            if (IsTopConnected())
            {
                cnt++;
            }
            if (IsBottomConnected())
            {
                cnt++;
            }
            if (IsLeftConnected())
            {
                cnt++;
            }
            if (IsRightConnected())
            {
                cnt++;
            }
            return cnt;
        }

        void Update()
        {
            if (this.testing | !tested)
            {
                CollisionTest();
            }
        }

        protected override void OnEnableInternal()
        {
            if (!tested)
            {
                CollisionTest();
            }
        }

        protected override void OnDestoryInternal()
        {
            // Initiate creates all four sides together, so checking top alone tells whether
            // Initiate ran.
            if (this.topTarget != null)
            {
                this.topTarget.RemoveConnection();
                this.bottomTarget.RemoveConnection();
                this.leftTarget.RemoveConnection();
                this.rightTarget.RemoveConnection();
            }
            this.testing = false;
            // Clearing both flags makes a reused component test again on its next enable.
            this.tested = false;
        }

        protected override void OnResLoaded(GameObject go)
        {
            base.OnResLoaded(go);
            UnityEngine.Object res = App.ResourceMgr.LoadRes(this.resName);
            // Each side gets its own instance of the same prefab, turned about y by 90, -90, 0 or
            // 180 degrees.
            this.topTarget.Initiate(GameObject.Instantiate(res) as GameObject, this.Owner.Go, Quaternion.Euler(-90f, 90f, 0f));
            this.bottomTarget.Initiate(GameObject.Instantiate(res) as GameObject, this.Owner.Go, Quaternion.Euler(-90f, -90f, 0f));
            this.leftTarget.Initiate(GameObject.Instantiate(res) as GameObject, this.Owner.Go, Quaternion.Euler(-90f, 0f, 0f));
            this.rightTarget.Initiate(GameObject.Instantiate(res) as GameObject, this.Owner.Go, Quaternion.Euler(-90f, 180f, 0f));
        }

        internal void FireOnTested()
        {
            if (OnTested != null)
            {
                OnTested(this, null);
            }
        }

        private ConnectionComp GetWallComp(LogicObj obj)
        {
            // CollisionTest has already skipped objects that lack this component, so the cast
            // finds a component there.
            return (ConnectionComp)obj.GetComp(this.ID);
        }

        private void CollisionTest()
        {
            // The piece is marked tested before the early returns, so a test that finds no move,
            // or finds an unhandled state, still counts as done.
            this.tested = true;
            if (this.OwnerGo.transform.position == this.oldPosition)
            {
                return;
            }
            this.oldPosition = this.OwnerGo.transform.position;
            this.topTarget.RemoveConnection();
            this.bottomTarget.RemoveConnection();
            this.leftTarget.RemoveConnection();
            this.rightTarget.RemoveConnection();
            Vector3 localPosition = this.Owner.LocalPosition;
            List<LogicObj> objs = null;
            // BuildingState searches OT_BUILDING objects and ViewOtherState searches
            // OT_REMOTEBUILDING objects. Any other state leaves the piece with all links removed.
            if (App.Game.GameStateMgr.ActiveState is BuildingState)
            {
                objs = App.Game.LogicSceneMgr.GetLogicObjsByType(LogicObjTypeID.OT_BUILDING);
            }
            else if (App.Game.GameStateMgr.ActiveState is ViewOtherState)
            {
                objs = App.Game.LogicSceneMgr.GetLogicObjsByType(LogicObjTypeID.OT_REMOTEBUILDING);
            }
            else
            {
                return;
            }
            foreach (LogicObj obj in objs)
            {
                // Skips the piece itself and any building that has no connection component.
                if (obj.Go == this.Owner.Go || obj.GetComp(this.ID) == null)
                {
                    continue;
                }
                Vector3 neighbourPos = obj.LocalPosition;
                // Positions are compared exactly, so pieces must sit exactly gap apart. With gap 1
                // and this piece at (5, 0, 5): (4, 0, 5) links to left (bottom when revert), (6,
                // 0, 5) to right (top), (5, 0, 4) to bottom (right) and (5, 0, 6) to top (left).
                // Each link joins a side to the neighbour's opposite side.
                if (neighbourPos.x == (localPosition.x - this.gap) && (neighbourPos.z == localPosition.z))
                {
                    if (this.revert)
                    {
                        this.bottomTarget.AddConnection(this.GetWallComp(obj).topTarget);
                    }
                    else
                    {
                        this.leftTarget.AddConnection(this.GetWallComp(obj).rightTarget);
                    }
                }
                if (neighbourPos.x == (localPosition.x + this.gap) && (neighbourPos.z == localPosition.z))
                {
                    if (this.revert)
                    {
                        this.topTarget.AddConnection(this.GetWallComp(obj).bottomTarget);
                    }
                    else
                    {
                        this.rightTarget.AddConnection(this.GetWallComp(obj).leftTarget);
                    }
                }
                if ((neighbourPos.x == localPosition.x) && (neighbourPos.z == (localPosition.z - this.gap)))
                {
                    if (this.revert)
                    {
                        this.rightTarget.AddConnection(this.GetWallComp(obj).leftTarget);
                    }
                    else
                    {
                        this.bottomTarget.AddConnection(this.GetWallComp(obj).topTarget);
                    }
                }
                if ((neighbourPos.x == localPosition.x) && (neighbourPos.z == (localPosition.z + this.gap)))
                {
                    if (this.revert)
                    {
                        this.leftTarget.AddConnection(this.GetWallComp(obj).rightTarget);
                    }
                    else
                    {
                        this.topTarget.AddConnection(this.GetWallComp(obj).bottomTarget);
                    }
                }
            }
        }
    }
}
