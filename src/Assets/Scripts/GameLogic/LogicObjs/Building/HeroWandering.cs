/*
 * Sends heroes out of the tavern one at a time on a random timer and tracks which hero types are
 * out. OnEnable finds the first tavern, gathers every hero type from the warrior data and sets the
 * cap from the city level. Update counts the timer down and, when it runs out, rearms it and tries
 * one send while fewer heroes than the cap are out. The "ArriveHome" event hands a type back so it
 * can be drawn again, and it restarts the wait.
 */
using System.Collections.Generic;
using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameEvent;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.LogicObjs.Building;
using config;

namespace Assets.Scripts.GameLogic.LogicObjs.Building
{
    class HeroWandering : MonoBehaviour
    {
        private long buildingKey;
        private List<int> allHeroTypes = new List<int>();
        /// <summary>
        /// Types currently out. Because this is a set, each type can be out at most once.
        /// </summary>
        private HashSet<int> wonderingHeros = new HashSet<int>();

        private int maxWanders;

        private float waitTime;

        void Update()
        {
            waitTime -= Time.deltaTime;
            if (waitTime < 0)
            {
                WaitNext();
                if (wonderingHeros.Count < maxWanders)
                {
                    SendWander();
                }
            }
        }

        void OnEnable()
        {
            App.Game.EventMgr.RegisterHandler("ArriveHome", BackHome);
            LogicObj hotel = App.Game.LogicSceneMgr.GetFirstBuildingByType((int)GlobalType.HeroTavern);
            this.buildingKey = hotel.ServerId;

            this.allHeroTypes.Clear();
            var wds = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR) as DataSysWarrior;
            var dic = wds.GetHeroDic();
            foreach (var pbh in dic.Values)
            {
                this.allHeroTypes.Add(pbh.gid);
            }

            wonderingHeros.Clear();
            var us = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            var cityLevel = us.ViewUser.cityLevel;
            // Integer division: city level 1 allows 1 wanderer, level 5 allows 3 and level 10
            // allows 6.
            this.maxWanders = cityLevel/2 + 1;
            // The float overload puts the first send anywhere from 4 to 10 seconds away, which is
            // shorter than the later waits of 10 to 30 seconds.
            this.waitTime = Random.Range(4, 10f);
        }

        void OnDisable()
        {
            App.Game.EventMgr.UnRegisterHandler("ArriveHome", BackHome);
        }

        private void WaitNext()
        {
            this.waitTime = Random.Range(10, 30f);
        }

        private void SendWander()
        {
            if (this.allHeroTypes.Count > this.wonderingHeros.Count)
            {
                // The int overload of Random.Range excludes its upper bound, so every index from 0
                // to Count - 1 can be drawn. If the drawn type is already out, this round sends
                // nothing and does not redraw.
                var randomType = allHeroTypes[Random.Range(0, allHeroTypes.Count)];
                if (!this.wonderingHeros.Contains(randomType))
                {
                    this.wonderingHeros.Add(randomType);
                    var buildingState = App.Game.GameStateMgr.ActiveState as BuildingState;
                    if (buildingState != null)
                    {
                        // A hero is created only while BuildingState is active, under that state's
                        // root.
                        LogicObjFactory.CreateWonderHero(SysUtil.GenId(), randomType, this.buildingKey,
                            buildingState.root);
                    }
                }
            }
        }

        private void BackHome(LittleEmpire2.GameLogic.GameEvent.Event even)
        {
            var e = even as ArriveHomeEvent;
            this.wonderingHeros.Remove(e.type);
            this.WaitNext();
        }
    }
}
