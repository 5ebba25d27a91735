using System.Collections.Generic;

namespace LBE
{
    /// <summary>
    /// A rule the player's side has to keep in a fight; breaking one loses the fight.
    /// </summary>
    public class BattleConstrain
    {
        public enum Type
        {
            /// <summary>The fight has to be won within count seconds.</summary>
            eFightTime = 0,
            /// <summary>No more than count heroes may die; checked all through the fight.</summary>
            eOwnCampHeroLive = 1,
            /// <summary>No more than count heroes may die; checked when the fight is won.</summary>
            eOwnCampHeroQuit = 2,
            /// <summary>No warrior may die.</summary>
            eOwnCampDie = 3,
            /// <summary>Enemy spells have to be interrupted at least count times before the fight
            /// is won.</summary>
            eOwnCampSkillBreak = 4,
            /// <summary>No more than count heroes may be deployed; the deployment checks it, the
            /// fight does not.</summary>
            eMaxRoles = 5,
        }

        public Type type;
        public int count;

        public BattleConstrain(Type type, int count)
        {
            this.type = type;
            this.count = count;
        }
    }

    /// <summary>
    /// The rules of one fight. As rows (the form level configs give them) each rule is
    /// [type, count].
    /// </summary>
    public class BattleConstrains
    {
        private BattleConstrain[] constrains;

        public BattleConstrains(BattleConstrain[] constrains)
        {
            this.constrains = constrains;
        }

        public BattleConstrains(int[][] data)
        {
            List<BattleConstrain> list = new List<BattleConstrain>();
            foreach (int[] row in data)
            {
                if (row.Length >= 2)
                {
                    list.Add(new BattleConstrain((BattleConstrain.Type)row[0], row[1]));
                }
            }
            constrains = list.ToArray();
        }

        public BattleConstrain[] Constrans
        {
            get { return constrains; }
        }

        /// <summary>
        /// Whether the army has broken a rule that is checked while the fight goes on.
        /// </summary>
        internal bool IsBroken(BattleManager battleManager, Army army)
        {
            foreach (BattleConstrain constrain in constrains)
            {
                switch (constrain.type)
                {
                    case BattleConstrain.Type.eFightTime:
                        if (battleManager.FightingTotalTime >= constrain.count)
                        {
                            return true;
                        }
                        break;
                    case BattleConstrain.Type.eOwnCampHeroLive:
                        if (army.DeadHeros.Count > constrain.count)
                        {
                            return true;
                        }
                        break;
                    case BattleConstrain.Type.eOwnCampDie:
                        if (army.DeadWarriors.Count > 0)
                        {
                            return true;
                        }
                        break;
                }
            }
            return false;
        }

        /// <summary>
        /// Whether a won fight is lost after all on a rule checked at the end.
        /// </summary>
        internal bool IsBrokenAtWin(Army army)
        {
            foreach (BattleConstrain constrain in constrains)
            {
                switch (constrain.type)
                {
                    case BattleConstrain.Type.eOwnCampHeroQuit:
                        if (army.DeadHeros.Count > constrain.count)
                        {
                            return true;
                        }
                        break;
                    case BattleConstrain.Type.eOwnCampSkillBreak:
                        if (army.SpellInterruptCount < constrain.count)
                        {
                            return true;
                        }
                        break;
                }
            }
            return false;
        }
    }
}
