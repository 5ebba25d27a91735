using System.Collections.Generic;
using LBE.Data;

namespace LBE
{
    /// <summary>
    /// One side of a fight: its warriors, placed on the field, and what it has lost so far. The
    /// left side stands from X 0 (its back edge, where its wall is) to the centre gap, the right
    /// side from the gap to its own back edge.
    /// </summary>
    public class Army
    {
        private List<Warrior> warriors = new List<Warrior>();
        private List<Hero> heroes = new List<Hero>();
        private List<WarriorInfo> deadWarriors = new List<WarriorInfo>();
        private List<WarriorInfo> deadHeroes = new List<WarriorInfo>();

        public ArmyInfo ArmyInfo { get; private set; }
        public BattleManager BattleManager { get; private set; }
        public bool IsLeft { get; private set; }
        /// <summary>
        /// The back edge of the side, in cells along the battle line.
        /// </summary>
        public float WallEdge { get; private set; }
        /// <summary>
        /// Set when the army is played back from a recorded fight.
        /// </summary>
        public bool IsP { get; internal set; }
        /// <summary>
        /// Whether big spells are cast as soon as they are charged. The right side always casts
        /// them so; the left side waits for taps until told otherwise.
        /// </summary>
        public bool AutoSpell { get; internal set; }
        /// <summary>
        /// How many enemy spells this army's attacks have broken off.
        /// </summary>
        public int SpellInterruptCount { get; internal set; }
        internal Army Enemy { get; set; }

        internal Army(BattleManager battleManager, ArmyInfo armyInfo, bool isLeft, float wallEdge)
        {
            BattleManager = battleManager;
            ArmyInfo = armyInfo;
            IsLeft = isLeft;
            WallEdge = wallEdge;
            AutoSpell = !isLeft;
        }

        internal Warrior AddWarrior(WarriorInfo info, int id, float x, float z)
        {
            Warrior warrior = info is HeroInfo ? new Hero(this, (HeroInfo)info, id, x, z) : new Warrior(this, info, id, x, z);
            warriors.Add(warrior);
            if (warrior is Hero)
            {
                heroes.Add((Hero)warrior);
            }
            return warrior;
        }

        public List<Warrior> Warriors
        {
            get { return warriors; }
        }

        public List<Hero> Heros
        {
            get { return heroes; }
        }

        /// <summary>
        /// The warriors (walls left out) that have died, in the order they died.
        /// </summary>
        public List<WarriorInfo> DeadWarriors
        {
            get { return deadWarriors; }
        }

        public List<WarriorInfo> DeadHeros
        {
            get { return deadHeroes; }
        }

        /// <summary>
        /// True once every warrior, its wall too, is dead.
        /// </summary>
        public bool IsLost
        {
            get { return !warriors.Exists(e => !e.IsDead); }
        }

        internal List<Warrior> AliveWarriors
        {
            get { return warriors.FindAll(e => !e.IsDead); }
        }

        internal List<Warrior> AliveFighters
        {
            get { return warriors.FindAll(e => !e.IsDead && !e.IsWall); }
        }

        public Hero GetHero(int type)
        {
            return heroes.Find(e => e.Type == type);
        }

        /// <summary>
        /// The living warrior (walls left out) nearest the enemy, or null.
        /// </summary>
        public Warrior GetMostFrontWarrior()
        {
            Warrior front = null;
            foreach (Warrior warrior in AliveFighters)
            {
                if (front == null || (IsLeft ? warrior.X > front.X : warrior.X < front.X))
                {
                    front = warrior;
                }
            }
            return front;
        }

        internal void OnWarriorDead(Warrior warrior)
        {
            if (warrior.IsWall)
            {
                return;
            }
            deadWarriors.Add(warrior.WarriorInfo);
            if (warrior.IsHero)
            {
                deadHeroes.Add(warrior.WarriorInfo);
            }
        }
    }
}
