/*
 * Makes its owner wander endlessly between random points of the opening area for the next city
 * level, at speed 0.8, using a PathFollower with single-point paths. When resources load, it
 * caches the user's city level and places the object at that area's center. Each Update gives a
 * new target whenever the last one was reached.
 */
using UnityEngine;
using System.Collections.Generic;

using Assets.Scripts.GameLogic.LogicObjs.Avatar;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2;
using LittleEmpire2.GameLogic.DataSystem;

namespace LittleEmpire2.GameLogic.LogicObjs.Avatar
{
    class AvatarPathComp : LogicObjComp
    {
        override public int ID
        {
            get
            {
                return LogicObjCompID.COMPID_AVATARPATH;
            }
        }

        private PathFollower pathFollower = new PathFollower();

        public AvatarPathComp()
        {
            pathFollower.speed = 0.8f;
        }

        protected override void OnEnableInternal()
        {
            base.OnEnableInternal();
            // OnResLoaded also sets the controller, since the two can run in either order.
            pathFollower.controller = OwnerGo;
            pathFollower.OnEnable();
            OwnerGo.GetComponent<Animator>().SetTrigger("walk");
        }

        protected override void OnDisableInternal()
        {
            base.OnDisableInternal();
            pathFollower.OnDisable();
        }

        private int cityLevel;

        protected override void OnResLoaded(GameObject go)
        {
            base.OnResLoaded(go);
            pathFollower.controller = go;
            DataSysUser dataSysUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;

            // Cached once per load; a later level change does not move the wander area.
            cityLevel = dataSysUser.ViewUser.cityLevel;

            go.transform.position = App.Game.LogicSceneMgr.GetOpenningRectCenter(cityLevel + 1);
        }

        void Update()
        {
            if (pathFollower.TargetReached)
            {
                // The target comes straight from the scene, with no path search, so the owner
                // walks in a straight line.
                Vector3 nextTarget = App.Game.LogicSceneMgr.GetRandomOpenningTarget(cityLevel + 1);
                List<Vector3> targets = new List<Vector3>();
                targets.Add(nextTarget);
                pathFollower.OnPathComplete(targets);
            }

            // Runs after any new target is set, so movement toward it starts in the same frame.
            pathFollower.Update();
           
        }
    }
}
