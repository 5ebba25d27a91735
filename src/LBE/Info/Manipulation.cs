namespace LBE.Data
{
    /// <summary>
    /// A player's input during a fight. It takes effect at the start of the frame it is stamped
    /// with, so a replay that applies it at the same frame follows the same course. As a row it is
    /// [frame, kind, arguments...].
    /// </summary>
    public abstract class Manipulation
    {
        protected const int KIND_RETREAT = 1;
        protected const int KIND_AUTO_SPELL = 2;
        protected const int KIND_TAP_SPELL = 3;

        public int Frame;

        protected abstract int Kind { get; }
        protected abstract int[] Arguments { get; }

        internal abstract void Apply(BattleManager battleManager);

        internal int[] Encode()
        {
            int[] arguments = Arguments;
            int[] row = new int[2 + arguments.Length];
            row[0] = Frame;
            row[1] = Kind;
            arguments.CopyTo(row, 2);
            return row;
        }

        internal static Manipulation Decode(int[] row)
        {
            Manipulation manipulation;
            switch (row[1])
            {
                case KIND_RETREAT:
                    manipulation = new RetreatManipulation(row[2] != 0);
                    break;
                case KIND_AUTO_SPELL:
                    manipulation = new AutoSpellManipulation(row[2] != 0, row[3] != 0);
                    break;
                default:
                    manipulation = new TapSpellManipulation(row[2], row[3]);
                    break;
            }
            manipulation.Frame = row[0];
            return manipulation;
        }
    }

    /// <summary>
    /// Ends the fight at once with the given winner; the player's surrender posts it with false.
    /// </summary>
    public class RetreatManipulation : Manipulation
    {
        private bool leftWin;

        public RetreatManipulation(bool leftWin)
        {
            this.leftWin = leftWin;
        }

        protected override int Kind { get { return KIND_RETREAT; } }
        protected override int[] Arguments { get { return new int[] { leftWin ? 1 : 0 }; } }

        internal override void Apply(BattleManager battleManager)
        {
            battleManager.Finish(leftWin, false);
        }
    }

    /// <summary>
    /// Turns automatic casting of big spells on or off for one side.
    /// </summary>
    public class AutoSpellManipulation : Manipulation
    {
        private bool isLeft;
        private bool autoSpell;

        public AutoSpellManipulation(bool isLeft, bool autoSpell)
        {
            this.isLeft = isLeft;
            this.autoSpell = autoSpell;
        }

        protected override int Kind { get { return KIND_AUTO_SPELL; } }
        protected override int[] Arguments { get { return new int[] { isLeft ? 1 : 0, autoSpell ? 1 : 0 }; } }

        internal override void Apply(BattleManager battleManager)
        {
            (isLeft ? battleManager.LeftArmy : battleManager.RightArmy).AutoSpell = autoSpell;
        }
    }

    /// <summary>
    /// A tap on a hero's portrait: the hero casts the spell as soon as it can.
    /// </summary>
    public class TapSpellManipulation : Manipulation
    {
        private int warriorId;
        private int spellType;

        public TapSpellManipulation(int warriorId, int spellType)
        {
            this.warriorId = warriorId;
            this.spellType = spellType;
        }

        protected override int Kind { get { return KIND_TAP_SPELL; } }
        protected override int[] Arguments { get { return new int[] { warriorId, spellType }; } }

        internal override void Apply(BattleManager battleManager)
        {
            Warrior warrior = battleManager.FindWarrior(warriorId);
            if (warrior != null)
            {
                warrior.TapSpell(spellType);
            }
        }
    }
}
