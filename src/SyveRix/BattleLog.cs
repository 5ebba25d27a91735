/*
 * Writes a plain-text trace of a battle to a file. BattleLog subscribes to a BattleManager's
 * start, finish and add-warrior events. It opens a StreamWriter on whichever comes first, and
 * wraps each added warrior in a WarriorLog that shares the same writer. Each WarriorLog writes one
 * line per HP change, energy change, state change or action start, recording the frame, grid and
 * world positions, and the battle's random count and last value. On finish the writer is closed
 * and every WarriorLog is unhooked. Detach removes only the manager subscriptions.
 */
using System;
using System.Collections.Generic;
using LBE;
using System.IO;
using UnityEngine;

namespace SyveRix
{
    //这个类用于打印战斗log.使用方法：new BattleLog("log文件名", BattleManager对象).
    //然后本类会自动为战斗中所有的角色提供LOG打印功能
    public class BattleLog
    {
        /// <summary>
        /// The writer is shared with every WarriorLog and is null between battles.
        /// </summary>
        private StreamWriter writer;
        private string logfileName;
        private BattleManager battleManager;

        private List<WarriorLog> warriors = new List<WarriorLog>();

        public BattleLog(string fileName, BattleManager manager)
        {
            logfileName = fileName;
            this.battleManager = manager;
            this.writer = null;
            // Subscribing happens in the constructor, but the file is not opened until an event
            // arrives.
            manager.OnStart += OnStart;
            manager.OnFinish += OnFinish;
            manager.OnAddWarrior += OnAddWarrior;
        }

        private void OnStart()
        {
            if (this.writer == null)
            {
                // StreamWriter(path) creates or overwrites the file, so each battle replaces the
                // previous log.
                this.writer = new StreamWriter(this.logfileName);
            }
        }

        private void OnAddWarrior(Warrior warrior)
        {
            // Warriors can be added before OnStart fires, so the file may be opened here instead.
            if (this.writer == null)
            {
                this.writer = new StreamWriter(this.logfileName);
            }
            // The side is decided by comparing the army reference to LeftArmy. Any other army
            // counts as right.
            bool left = (warrior.Army == battleManager.LeftArmy);
            // Each WarriorLog keeps the writer reference current at this moment.
            warriors.Add(new WarriorLog(warrior, left, writer));
        }

        private void OnFinish()
        {
            // This assumes the writer was opened by OnStart or OnAddWarrior.
            this.writer.WriteLine("finished!");
            this.writer.Close();
            this.writer = null;
            // The warrior logs are unhooked and the list is cleared, so that the next battle
            // starts empty and its warriors get the new writer.
            DetachWarriors();
        }

        private void DetachWarriors()
        {
            foreach (WarriorLog warrior in warriors)
            {
                warrior.Detach();
            }
            warriors.Clear();
        }

        public void Detach()
        {
            // Only the manager events are removed here. Warrior logs are unhooked only by
            // OnFinish.
            battleManager.OnStart -= OnStart;
            battleManager.OnFinish -= OnFinish;
            battleManager.OnAddWarrior -= OnAddWarrior;
        }
    }

    class WarriorLog
    {
        private Warrior warrior;
        private bool left;
        private StreamWriter writer;

        /// <summary>
        /// Subscribes to the warrior's four events right away. Detach must remove the same four
        /// handlers.
        /// </summary>
        public WarriorLog(Warrior warrior, bool left, StreamWriter writer)
        {
            this.warrior = warrior;
            this.left = left;
            this.writer = writer;

            warrior.OnDetailedDeltaHp += OnDetailedDeltaHp;
            warrior.OnStateChanged += OnStateChanged;
            warrior.OnStartAction += OnStarAction;
            warrior.OnDeltaEnergy += OnDeltaEnergy;
        }
        
        public void OnDetailedDeltaHp(Warrior source, int spellType, float delta, DamageType damageType)
        {
            // A spellType of 0 is logged without reading source. Every other value uses source's
            // army, type and positions.
            if (spellType==0)
            {
                // The frame number is concatenated into the format string itself, and the other
                // values are filled by index.
                string strLog = string.Format("Frame=" + warrior.BattleManager.FrameCount + " spellType=0, target warrior={0}, pos=({4},{5}), current pos=({8},{9}), target army={1}, damage={2:0.0}, damageType={3}, random count={6}, random value={7}",
                    warrior.Type,
                    left ? "left" : "right",
                    delta,
                    damageType.ToString(),
			        warrior.InitialLeftGrid,
			        warrior.InitialTopGrid,
			        warrior.BattleManager.RandomCount,
			        warrior.BattleManager.RandomLastValue,
			        warrior.WorldX,
			        warrior.WorldZ);
                writer.WriteLine(strLog);
            }
            else
            {
                // The source's side follows from the target's: the same side for the same army,
                // otherwise the opposite side.
                bool sourceLeft = source.Army == warrior.Army ? left : !left;
                string strLog = String.Format("Frame=" + warrior.BattleManager.FrameCount + " spellType={0},target warrior={1}, pos=({7},{8}),current pos=({13},{14}), target army={2},source warrior={3},pos=({9},{10}),current pos=({15},{16}),source army={4},damage={5:0.0}, damageType={6}, random count={11}, random value={12}",
                    spellType,
                    warrior.Type,
                    left ? "left" : "right",
		            source.Type,
                    sourceLeft ? "left" : "right",
                    delta,
                    damageType.ToString(),
                    warrior.InitialLeftGrid,
                    warrior.InitialTopGrid,
                    source.InitialLeftGrid,
                    source.InitialTopGrid,
                    warrior.BattleManager.RandomCount,
                    warrior.BattleManager.RandomLastValue,
                    warrior.WorldX,
                    warrior.WorldZ,
                    source.WorldX,
                    source.WorldZ);
                writer.WriteLine(strLog);
            }
        }

        public void OnDeltaEnergy(Warrior source, int spellType, float delta)
        {
            // Energy lines record only the frame, warrior, side, spell and delta, with no
            // positions or random state.
            string strLog = string.Format("Frame={0}, warrior={1}, army={2}, spell={3}, delta={4:0.0}", 
                warrior.BattleManager.FrameCount, warrior.Type, left ? "left" : "right", spellType, delta);
            writer.WriteLine(strLog);
        }

        public void OnStateChanged(Warrior.State newState, Warrior.State oldState)
        {
            // The warrior type, side and both states are concatenated into the format string. Only
            // the positions and random values are placeholders.
            string strLog = String.Format("Frame=" + warrior.BattleManager.FrameCount + " warrior=" + warrior.Type + "pos=({0},{1}) current pos=({4},{5})  army=" + (left ? "left" : "right") + " newState=" + newState.ToString() + ",oldState=" + oldState.ToString() + ",random count={2}, random value={3}",
                warrior.InitialLeftGrid,
                warrior.InitialTopGrid,
                warrior.BattleManager.RandomCount,
                warrior.BattleManager.RandomLastValue,
                warrior.WorldX,
                warrior.WorldZ);
            writer.WriteLine(strLog);
        }
        public void OnStarAction(LBE.Actions.WarAction action)
        {
            // The WarAction's runtime type name identifies the action.
            string strLog = string.Format("Frame={0} warrior={1} pos=({2},{3}),current pos=({8},{9}), army={4}, WarAction={5}, random count={6}, random value={7}",
                warrior.BattleManager.FrameCount,
                warrior.Type,
                warrior.InitialLeftGrid,
                warrior.InitialTopGrid,
                left ? "left" : "right",
                action.GetType().ToString(),
                warrior.BattleManager.RandomCount,
                warrior.BattleManager.RandomLastValue,
                warrior.WorldX,
                warrior.WorldZ
                );
            // Details of the first target are added only when the action has one.
            if (action.FirstTarget != null)
            {
                bool targetLeft = action.FirstTarget.Army == warrior.Army ? left : !left;
                string targetLog = string.Format(" first target={0}, pos=({1},{2}), current pos=({4}, {5}),army={3}",
                    action.FirstTarget.Type,
                    action.FirstTarget.InitialLeftGrid,
                    action.FirstTarget.InitialTopGrid,
                    targetLeft ? "left" : "right",
                    action.FirstTarget.WorldX,
                    action.FirstTarget.WorldZ
                    );
                strLog += targetLog;
            }

            writer.WriteLine(strLog);
        }

        public void Detach()
        {
            warrior.OnDetailedDeltaHp -= OnDetailedDeltaHp;
            warrior.OnStartAction -= OnStarAction;
            warrior.OnStateChanged -= OnStateChanged;
            warrior.OnDeltaEnergy -= OnDeltaEnergy;
        }
    }
}
