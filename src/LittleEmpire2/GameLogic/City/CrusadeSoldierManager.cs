using UnityEngine;
using System.Collections.Generic;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.LogicObjs;

namespace LittleEmpire2.GameLogic.City
{
    /// <summary>
    /// The guards of the crusade stages: one soldier of the crusade's soldier list stands on each
    /// stage. They live as long as this component, which CrusadeField adds on entering the field
    /// and removes on leaving it.
    /// </summary>
    public class CrusadeSoldierManager : MonoBehaviour
    {
        private List<LogicObj> soldiers = new List<LogicObj>();

        /// <summary>
        /// The user's crusade view lists its soldiers as (type, count) pairs: one soldier of pair i
        /// goes to stage position i; stages past the end of the list stay empty. Soldiers of an earlier call are removed first.
        /// </summary>
        public void Spawn(Vector3[] stagePositions)
        {
            Clear();

            var dataUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            var viewCrusade = dataUser.ViewUser.crusade;
            if (viewCrusade == null)
            {
                return;
            }

            int count = Mathf.Min(stagePositions.Length, viewCrusade.soldiers.Count / 2);
            for (int i = 0; i < count; ++i)
            {
                Vector3 localPosition = transform.InverseTransformPoint(stagePositions[i]);
                LogicObj soldier = LogicObjFactory.CreateCharacter(Base.Util.SysUtil.GenId(), LogicObjTypeID.OT_CHARACTER,
                    viewCrusade.soldiers[2 * i], transform, localPosition);
                if (soldier != null)
                {
                    soldiers.Add(soldier);
                }
            }
        }

        private void Clear()
        {
            foreach (LogicObj soldier in soldiers)
            {
                if (soldier != null)
                {
                    soldier.Release();
                }
            }
            soldiers.Clear();
        }

        void OnDestroy()
        {
            if (App.Instance != null)
            {
                Clear();
            }
        }
    }
}
