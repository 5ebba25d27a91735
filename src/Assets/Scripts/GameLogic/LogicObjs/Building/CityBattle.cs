/*
 * Sets up a scaled-down copy of the player's city as the backdrop for a battle replay and starts
 * that replay. Initiate shrinks and moves the given parent transform, deletes terrain objects up
 * to the city level, and creates one building under the parent for each entry of the buildings
 * data system. Start separately builds a Battle3DStateParam from the first terrain rect for the
 * city level and enters the battle. offsetX and offsetZ are used by both, so the battle grid
 * margins line up with where the parent was placed.
 */
using System;
using LBE.Data;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.Camera;
using LittleEmpire2.GameLogic.GameState;
using UnityEngine;
using LittleEmpire2.GameLogic;
using LittleEmpire2;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.UI;
using view;

namespace Assets.Scripts.GameLogic.LogicObjs.Building
{
    class CityBattle
    {
        static float offsetZ=8;
        static float offsetX=-8;

        public void Initiate(Transform parentTransform)
        {
            var scale = 0.3f;
            parentTransform.localScale = new Vector3(scale, scale, scale);
            parentTransform.localPosition = new Vector3(offsetX,0, offsetZ);

            DataSysUser userData = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            int cityLevel = userData.ViewUser.cityLevel;

            InitTerrain(cityLevel);
            InitBuildings(parentTransform);
        }
        public void InitTerrain(int cityLevel)
        {
            // Destroys objects named "m1" through "m" plus cityLevel; a level of 0 or below
            // destroys none.
            for (var i = 1; i < cityLevel + 1; i++)
            {
                var mapGo = GameObject.Find("m" + i);
                if (mapGo != null)
                {
                    GameObject.Destroy(mapGo);
                }
            }
        }

        void InitBuildings(Transform parentTransform)
        {
            DataSysBuildings bd = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_BUILDINGS) as DataSysBuildings;
            foreach (var buildView in bd.BuildList)
            {
                CreateBuilding(buildView, parentTransform);
            }
        }

        static LogicObj CreateBuilding(view.PBViewBuilding buildView, Transform parentTransform)
        {
            
            Vector3 newPosition = new Vector3(buildView.centerX, 0, buildView.centerY);
            // A building counts as outside when either centre coordinate is 23 or more in
            // magnitude: (25, 0, 10) is outside, (22, 0, -22) is not.
            var outSide = Math.Abs(newPosition.x) >= 23f
                        || Math.Abs(newPosition.z) >= 23f;

            return LogicObjFactory.CreateSampleBuilding(
                SysUtil.GenId(), 
                newPosition,
                buildView.type,
                parentTransform,
                buildView.level,
                buildView,
                outSide
                );
        }

        public static void Start(PlaybackData playbackData)
        {
            DataSysUser userData = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            int cityLevel = userData.ViewUser.cityLevel;
            Rect[] rects = App.Game.LogicSceneMgr.GetTerrainRects(cityLevel);

            // Only the first rect is used, so GetTerrainRects must return at least one.
            Rect rect = rects[0];
            var bd = new Battle3DStateParam(EBattle3DType.eBattleReport, "zhucheng", playbackData);
            // The float is cast before the integer division, so a rect 40 wide and 31 high gives
            // gridRows 15 and gridCenterGap 20, then marginTop 8 + 15 * 0.3 = 12.5 and marginLeft
            // -8 - 20 * 0.3 = -14.
            bd.gridRows = (int)rect.height / 2;
            bd.gridCenterGap = (int)rect.width / 2;
            bd.gridColumns = 6;
            bd.marginTop = offsetZ + bd.gridRows * 0.6f * .5f;
            bd.marginLeft = offsetX - bd.gridCenterGap * 0.6f * .5f;
            Battle3DState.EnterBattle(bd, true);
        }
    }
}
