using System;
using System.Collections.Generic;
using LBE.Actions;
using LBE.Configs;
using LBE.Data;

namespace LBE
{
    /// <summary>
    /// Runs one fight between two armies in fixed frames of FrameTime seconds. PrepareFight (or
    /// PrepareReplay) places both armies, Fight starts it, and Update (or UpdateToEnd) steps it
    /// until one side is beaten, a constraint of the left side is broken, or time runs out; the
    /// outcome is then in Result and the fight in GetPlayback. A replay of that playback follows
    /// the same course, because all chance comes from the seeded random sequence and every input
    /// is posted as a manipulation with its frame.
    /// The field is gridColumns cells per side with gridCenterGap cells between; world positions
    /// are gridSize per cell from (marginLeft, marginTop).
    /// </summary>
    public class BattleManager
    {
        public const float FrameTime = 1f / 30;
        /// <summary>
        /// A fight with no time constraint still ends after ten minutes, lost by the left side.
        /// </summary>
        private const int MaxFrames = 30 * 600;

        public event Action OnStart;
        public event Action OnFinish;
        public event Action OnJumpToEnd;
        public event Action OnFreezingStart;
        public event Action OnFreezingEnd;
        public event Action<Warrior> OnAddWarrior;

        private float gridSize;
        private int gridRows;
        private int gridColumns;
        private int gridCenterGap;
        private float marginTop;
        private float marginLeft;

        private List<Warrior> warriors = new List<Warrior>();
        private List<WeaponAction> weapons = new List<WeaponAction>();
        private List<Manipulation> pending = new List<Manipulation>();
        private List<Manipulation> replayed = new List<Manipulation>();
        private Playback playback;
        private uint randomState;
        private float timeLeft;
        private bool started;
        private Warrior freezingWarrior;

        public BattleManager(float gridSize, int gridRows, int gridColumns, int gridCenterGap, float marginTop, float marginLeft)
        {
            this.gridSize = gridSize;
            this.gridRows = gridRows;
            this.gridColumns = gridColumns;
            this.gridCenterGap = gridCenterGap;
            this.marginTop = marginTop;
            this.marginLeft = marginLeft;
        }

        public Army LeftArmy { get; private set; }
        public Army RightArmy { get; private set; }
        public BattleResult Result { get; private set; }
        public bool IsRevertShow { get; private set; }
        public int FrameCount { get; private set; }
        public int RandomCount { get; private set; }
        public float RandomLastValue { get; private set; }
        public bool FailedByConstrain { get; private set; }

        /// <summary>
        /// Both armies are placed and the fight has not started.
        /// </summary>
        public bool IsReady
        {
            get { return LeftArmy != null && !started; }
        }

        public bool IsFighting
        {
            get { return started && Result == null; }
        }

        internal bool IsFinished
        {
            get { return Result != null; }
        }

        public bool IsFreezing
        {
            get { return freezingWarrior != null; }
        }

        public float FightingTotalTime
        {
            get { return FrameCount * FrameTime; }
        }

        /// <summary>
        /// The army shown on the left of the screen.
        /// </summary>
        public Army ShowingLeftArmy
        {
            get { return IsRevertShow ? RightArmy : LeftArmy; }
        }

        private float FieldWidth
        {
            get { return gridColumns * 2 + gridCenterGap; }
        }

        public float WorldCenterX
        {
            get { return marginLeft + FieldWidth * gridSize / 2; }
        }

        public float WorldCenterZ
        {
            get { return marginTop - gridRows * gridSize / 2; }
        }

        /// <summary>
        /// The world x of a place along the battle line; a reverted show mirrors the field.
        /// </summary>
        public float EngineToWorldX(float x)
        {
            float worldX = marginLeft + x * gridSize;
            return IsRevertShow ? 2 * WorldCenterX - worldX : worldX;
        }

        public float EngineToWorldZ(float z)
        {
            return marginTop - z * gridSize;
        }

        public void PrepareFight(ArmyInfo left, ArmyInfo right, BattleMode mode = BattleMode.Default)
        {
            Clear();
            int seed = new Random().Next();
            playback = new Playback(ConfigsManager.Instance.VersionId, seed, mode, left, right);
            IsRevertShow = false;
            Place(left, right, seed, false);
        }

        public void PrepareReplay(Playback playback, bool revertShow)
        {
            Clear();
            this.playback = playback;
            replayed.AddRange(playback.Manipulations);
            IsRevertShow = revertShow;
            Place(playback.CreateLeftArmy(), playback.CreateRightArmy(), playback.RandomSeed, true);
        }

        private void Place(ArmyInfo left, ArmyInfo right, int seed, bool replay)
        {
            randomState = (uint)seed;
            LeftArmy = new Army(this, left, true, 0);
            RightArmy = new Army(this, right, false, FieldWidth);
            LeftArmy.Enemy = RightArmy;
            RightArmy.Enemy = LeftArmy;
            LeftArmy.IsP = replay;
            RightArmy.IsP = replay;
            AddWarriors(LeftArmy);
            AddWarriors(RightArmy);
            if (OnAddWarrior != null)
            {
                foreach (Warrior warrior in warriors)
                {
                    OnAddWarrior(warrior);
                }
            }
        }

        /// <summary>
        /// Puts an army's warriors on its side: the left side's columns count from the centre gap
        /// to the left, the right side's to the right. A wall without hp is left out.
        /// </summary>
        private void AddWarriors(Army army)
        {
            foreach (WarriorInfo info in army.ArmyInfo.AllWarriors)
            {
                float x;
                float z;
                if (info.IsWall)
                {
                    if (info.serverHp <= 0)
                    {
                        continue;
                    }
                    x = army.WallEdge;
                    z = gridRows / 2f;
                }
                else
                {
                    x = army.IsLeft ? gridColumns - info.leftGrid - 1 + info.WidthGrid / 2f : gridColumns + gridCenterGap + info.leftGrid + info.WidthGrid / 2f;
                    z = info.topGrid + info.HeightGrid / 2f;
                }
                warriors.Add(army.AddWarrior(info, warriors.Count + 1, x, z));
            }
        }

        public void Fight()
        {
            if (!IsReady)
            {
                return;
            }
            started = true;
            if (OnStart != null)
            {
                OnStart();
            }
            foreach (Warrior warrior in warriors)
            {
                warrior.Begin();
            }
        }

        public void Update(float deltaTime)
        {
            if (!IsFighting)
            {
                return;
            }
            timeLeft += deltaTime;
            while (timeLeft >= FrameTime && IsFighting)
            {
                timeLeft -= FrameTime;
                Step();
            }
        }

        /// <summary>
        /// Runs the fight to its end at once.
        /// </summary>
        public void UpdateToEnd()
        {
            while (IsFighting)
            {
                Step();
            }
            if (OnJumpToEnd != null)
            {
                OnJumpToEnd();
            }
        }

        private void Step()
        {
            ApplyManipulations(replayed, false);
            ApplyManipulations(pending, true);
            if (!IsFighting)
            {
                return;
            }
            if (freezingWarrior != null)
            {
                // Everyone else waits while a big spell charges.
                freezingWarrior.Update(FrameTime);
            }
            else
            {
                foreach (Warrior warrior in warriors)
                {
                    warrior.Update(FrameTime);
                    if (!IsFighting)
                    {
                        return;
                    }
                }
                UpdateWeapons();
            }
            FrameCount++;
            CheckEnd();
        }

        private void ApplyManipulations(List<Manipulation> manipulations, bool all)
        {
            while (manipulations.Count > 0 && IsFighting && (all || manipulations[0].Frame <= FrameCount))
            {
                Manipulation manipulation = manipulations[0];
                manipulations.RemoveAt(0);
                manipulation.Apply(this);
            }
        }

        private void UpdateWeapons()
        {
            foreach (WeaponAction weapon in weapons.ToArray())
            {
                if (!IsFighting)
                {
                    return;
                }
                if (!weapon.Update(FrameTime))
                {
                    continue;
                }
                if (weapon.Source.Land(weapon.bullet, weapon.TargetX, weapon.TargetZ))
                {
                    weapon.Restart(weapon.bullet.Target);
                }
                else
                {
                    weapons.Remove(weapon);
                    weapon.Finish();
                }
            }
        }

        private void CheckEnd()
        {
            BattleConstrains constrains = LeftArmy.ArmyInfo.ConstrainChecker;
            if (LeftArmy.IsLost)
            {
                Finish(false, false);
            }
            else if (RightArmy.IsLost)
            {
                bool broken = constrains != null && constrains.IsBrokenAtWin(LeftArmy);
                Finish(!broken, broken);
            }
            else if (constrains != null && constrains.IsBroken(this, LeftArmy))
            {
                Finish(false, true);
            }
            else if (FrameCount >= MaxFrames)
            {
                Finish(false, true);
            }
        }

        /// <summary>
        /// Ends the fight with the given winner; nothing happens once it has ended.
        /// </summary>
        public void Finish(bool leftWin, bool failedByConstrain)
        {
            if (!started || Result != null)
            {
                return;
            }
            FailedByConstrain = failedByConstrain;
            Result = new BattleResult(leftWin, new List<WarriorInfo>(LeftArmy.DeadWarriors));
            EndFreezing(freezingWarrior);
            weapons.Clear();
            foreach (Warrior warrior in warriors)
            {
                warrior.End(warrior.Army.IsLeft == leftWin);
            }
            if (OnFinish != null)
            {
                OnFinish();
            }
        }

        /// <summary>
        /// Posts an input; it takes effect at the start of the next frame and is recorded in the
        /// playback.
        /// </summary>
        public void PostManipulation(Manipulation manipulation)
        {
            if (playback == null || IsFinished)
            {
                return;
            }
            manipulation.Frame = FrameCount;
            pending.Add(manipulation);
            playback.Record(manipulation);
        }

        public Playback GetPlayback()
        {
            return playback;
        }

        /// <summary>
        /// Drops the armies and the fight; the manager can then prepare another.
        /// </summary>
        public void Clear()
        {
            warriors.Clear();
            weapons.Clear();
            pending.Clear();
            replayed.Clear();
            LeftArmy = null;
            RightArmy = null;
            Result = null;
            playback = null;
            started = false;
            freezingWarrior = null;
            FrameCount = 0;
            RandomCount = 0;
            RandomLastValue = 0;
            FailedByConstrain = false;
            timeLeft = 0;
        }

        internal Warrior FindWarrior(int id)
        {
            return warriors.Find(e => e.Id == id);
        }

        internal void AddWeapon(WeaponAction weapon)
        {
            weapons.Add(weapon);
        }

        internal void StartFreezing(Warrior warrior)
        {
            if (freezingWarrior != null)
            {
                return;
            }
            freezingWarrior = warrior;
            if (OnFreezingStart != null)
            {
                OnFreezingStart();
            }
        }

        internal void EndFreezing(Warrior warrior)
        {
            if (freezingWarrior == null || freezingWarrior != warrior)
            {
                return;
            }
            freezingWarrior = null;
            if (OnFreezingEnd != null)
            {
                OnFreezingEnd();
            }
        }

        /// <summary>
        /// The next number of the fight's random sequence, from 0 up to 1.
        /// </summary>
        internal float Random()
        {
            randomState = randomState * 1103515245 + 12345;
            RandomCount++;
            RandomLastValue = (randomState >> 8) / 16777216f;
            return RandomLastValue;
        }
    }
}
