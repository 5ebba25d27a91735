/*
 * Spawns warm-up copies of battle effects through the logic scene manager before a battle,
 * spreading the work over several frames. A throwaway GameObject hosts the coroutine. Flag effects
 * are warmed first, then each non-null army's distinct spell types, and the host destroys itself
 * at the end. A frame is yielded only after SpawnWarm returns true.
 */
using LBE.Configs;
using LBE.Data;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Battle
{
    class BattlePrewarm : MonoBehaviour
    {
        /// <summary>
        /// Static entry point, so callers need no MonoBehaviour of their own: the new GameObject's
        /// component runs the coroutine.
        /// </summary>
        public static void Prewarm(ArmyInfo leftArmy, ArmyInfo rightArmy)
        {
            var obj = new GameObject("warm");
            var warm = obj.AddComponent<BattlePrewarm>();
            warm.StartCoroutine(warm.Warm(leftArmy, rightArmy));
        }

        private IEnumerator Warm(ArmyInfo leftArmy, ArmyInfo rightArmy)
        {
            var logicSceneManager = LittleEmpire2.App.Game.LogicSceneMgr;
            var flagConfs = LittleEmpire2.App.Game.ConfigureMgr.GetFlagEffectConfs();
            foreach (var flagConf in flagConfs)
            {
                // A false result from SpawnWarm costs no frame, so the loop goes straight on to
                // the next name.
                if (logicSceneManager.SpawnWarm(flagConf.effectName))
                {
                    yield return null;
                }
            }

            if (leftArmy != null)
            {
                // Waiting on the nested coroutine warms the armies one after another, left before
                // right.
                yield return StartCoroutine(PreWarm(leftArmy));
            }

            if (rightArmy != null)
            {
                yield return StartCoroutine(PreWarm(rightArmy));
            }

            // Runs only after both army passes have finished, so the host outlives its coroutines.
            Destroy(gameObject);
        }

        private IEnumerator PreWarm(ArmyInfo armyInfo)
        {
            // The set drops repeated spell types: three warriors with types 5, 5 and 7 give two
            // PrewarmEffects passes.
            var spellTypes = new HashSet<int>();
            foreach (var warrior in armyInfo.AllWarriors)
            {
                var spells = warrior.GetSpells();
                foreach (var spell in spells)
                {
                    spellTypes.Add(spell.type);
                }
            }

            foreach (var spellType in spellTypes)
            {
                yield return StartCoroutine(PrewarmEffects(spellType));
            }
        }

        private IEnumerator PrewarmEffects(int spellType)
        {
            var logicSceneManager = LittleEmpire2.App.Game.LogicSceneMgr;
            var skillConf = LittleEmpire2.App.Game.ConfigureMgr.GetSkillConf(spellType);
            foreach (var effect in skillConf.effectDetailList)
            {
                if (logicSceneManager.SpawnWarm(effect.startEffectName))
                {
                    yield return null;
                }
            }

            // The death, fly, hit and end effects are each spawned once per spell type, after
            // every start effect.
            if (logicSceneManager.SpawnWarm(skillConf.deadEffect))
            {
                yield return null;
            }

            if (logicSceneManager.SpawnWarm(skillConf.flyEffect))
            {
                yield return null;
            }

            if (logicSceneManager.SpawnWarm(skillConf.hitEffect))
            {
                yield return null;
            }

            if (logicSceneManager.SpawnWarm(skillConf.endEffect))
            {
                yield return null;
            }
        }
    }
}
