namespace LBE
{
    /// <summary>
    /// What a condition is checked on: the warrior acting, the warrior acted on, the spell and how
    /// the hit went.
    /// </summary>
    internal class ConditionArgs
    {
        public Warrior source;
        public Warrior target;
        public Configs.SpellConfig spell;
        public AttackResult result;

        public ConditionArgs(Warrior source, Warrior target, Configs.SpellConfig spell, AttackResult result)
        {
            this.source = source;
            this.target = target;
            this.spell = spell;
            this.result = result;
        }
    }

    internal enum AttackResult
    {
        Hit = 0,
        Miss = 1,
        Critical = 2,
    }

    /// <summary>
    /// Compares two values read from the fight. A getter the loader did not know (null) reads 0.
    /// </summary>
    public class Condition
    {
        public enum Comparator
        {
            EQ = 0,
            NE = 1,
            GT = 2,
            GE = 3,
            LT = 4,
            LE = 5,
        }

        private ParamGetter left;
        private ParamGetter right;
        private Comparator comparator;

        public Condition(ParamGetter left, ParamGetter right, Comparator comparator)
        {
            this.left = left;
            this.right = right;
            this.comparator = comparator;
        }

        internal bool Check(ConditionArgs args)
        {
            double l = left != null ? left.Get(args) : 0;
            double r = right != null ? right.Get(args) : 0;
            switch (comparator)
            {
                case Comparator.EQ:
                    return l == r;
                case Comparator.NE:
                    return l != r;
                case Comparator.GT:
                    return l > r;
                case Comparator.GE:
                    return l >= r;
                case Comparator.LT:
                    return l < r;
                default:
                    return l <= r;
            }
        }
    }

    /// <summary>
    /// A group of conditions that all have to hold.
    /// </summary>
    public class Conditions
    {
        public int id;
        public Condition[] conditions = new Condition[0];

        internal bool Check(ConditionArgs args)
        {
            foreach (Condition condition in conditions)
            {
                if (!condition.Check(args))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
