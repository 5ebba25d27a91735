/*
 * Spawns harvested soldiers that head from a building to the barracks or the hero tavern, driven
 * by two game events. A HarvestSoldier event either spawns at once or, when flagged to wait, is
 * queued by building key until a SoldierGo event for that key arrives. A successful SoldierGo
 * releases the queue and a failed one discards it. Spawning runs in coroutines serialized per
 * building key, so batches for one building never interleave. Handlers and pending state exist
 * only while the component is enabled.
 */
using System.Collections.Generic;
using System;
using System.Collections;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.GameEvent;
using LittleEmpire2.GameLogic.LogicObjs;
using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.Core;

namespace Assets.Scripts.GameLogic.LogicObjs.Building
{
    internal class SoldierGoHome : MonoBehaviour
    {
        /// <summary>
        /// HarvestSoldier events per building key that are waiting for a SoldierGo event.
        /// </summary>
        Dictionary<long, List<HarvestSoldierEvent>> harvestEvents = new Dictionary<long, List<HarvestSoldierEvent>>();
        /// <summary>
        /// Building keys whose spawn coroutine is running; acts as a per-building lock for
        /// DelayCoroutine.
        /// </summary>
        HashSet<long> runningKeys = new HashSet<long>();
        public void OnEnable()
        {
            App.Game.EventMgr.RegisterHandler(EventID.HarvestSoldier, HarvestSoldier);
            App.Game.EventMgr.RegisterHandler(EventID.SoldierGo, SoldierGo);

        }
        public void OnDisable()
        {
            App.Game.EventMgr.UnRegisterHandler(EventID.HarvestSoldier, HarvestSoldier);
            App.Game.EventMgr.UnRegisterHandler(EventID.SoldierGo, SoldierGo);
            // Clearing here drops queued events so they cannot be released after the component is
            // enabled again.
            harvestEvents.Clear();
            runningKeys.Clear();

        }
        private void SoldierGo(LittleEmpire2.GameLogic.GameEvent.Event even)
        {
            var e = (SoldierGoEvent)even;
            if (e.success)
            {
                List<HarvestSoldierEvent> list;
                harvestEvents.TryGetValue(e.buildingKey, out list);
                if (list != null)
                {
                    foreach (var item in list)
                    {
                        Batch(item);
                    }
                }
            }

            // The key is removed on success and on failure alike, so each queue is released at
            // most once.
            harvestEvents.Remove(e.buildingKey);
        }
        private void HarvestSoldier(LittleEmpire2.GameLogic.GameEvent.Event even)
        {
            HarvestSoldierEvent e = (HarvestSoldierEvent)even;

            if (e.waitStart)
            {
                if (harvestEvents.ContainsKey(e.buildingKey))
                {
                    harvestEvents[e.buildingKey].Add(e);
                }
                else
                {
                    harvestEvents[e.buildingKey] = new List<HarvestSoldierEvent>() { e };
                }
            }
            else
            {
                Batch(e);
            }
        }
        void Batch(HarvestSoldierEvent theEvent)
        {
            var t = theEvent.type;
            var c = theEvent.count;
            var key = theEvent.buildingKey;
            // Hero types go to the hero tavern, and every other type goes to the barracks.
            var baseId = DataSysUser.IsHero(t)
                ? (int)GlobalType.HeroTavern
                : (int)GlobalType.Barracks;
            StartCoroutine(DelayCoroutine(t, c, key, baseId));
        }
        IEnumerator DelayCoroutine(int soldierType, int count, long buildingKey, int targetBuildingType)
        {
            // Polls each frame while another batch for the same building runs. Example: batches of
            // 3 and then 2 for one key spawn at 0, 1.5 and 3 s. The lock lifts at 4.5 s after the
            // final wait, and the second batch spawns at about 4.5 and 6 s.
            while (runningKeys.Contains(buildingKey))
            {
                yield return null;
            }
            runningKeys.Add(buildingKey);

            var state = App.Game.GameStateMgr.ActiveState as BuildingState;
            // Soldiers are created only while a BuildingState is active, otherwise the batch is
            // dropped. A count of zero or less spawns nothing, and the key is released in either
            // case.
            if (state != null)
            {
                for (int i = 0; i < count; i++)
                {
                    CreateSoldier(soldierType, buildingKey, targetBuildingType, state.root);
                    yield return new WaitForSeconds(1.5f);
                }
            }

            runningKeys.Remove(buildingKey);
        }

        /// <summary>
        /// Looks up the first building of the target type and passes its server id, together with
        /// the originating buildingKey, to the factory.
        /// </summary>
        static void CreateSoldier(int soldierType, long buildingKey, int targetBuildingType, Transform parent)
        {
            var builing = App.Game.LogicSceneMgr.GetFirstBuildingByType(targetBuildingType);
            LittleEmpire2.GameLogic.LogicObjs.LogicObjFactory.CreateHarvestSoldier(
                        SysUtil.GenId(),
                        soldierType,
                        builing.ServerId,
                        buildingKey,
                        parent);
        }

    }
}
