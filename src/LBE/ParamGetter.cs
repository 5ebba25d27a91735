using LBE.Configs;

namespace LBE
{
    /// <summary>
    /// Reads one value for a condition.
    /// </summary>
    public abstract class ParamGetter
    {
        internal abstract double Get(ConditionArgs args);

        /// <summary>
        /// An attribute of a warrior; hp reads the current hp.
        /// </summary>
        internal static double Attr(Warrior warrior, AbilityType type)
        {
            return type == AbilityType.HP ? warrior.CurrentHp : warrior.GetAbility(type);
        }

        /// <summary>
        /// An attribute against its value before effects; hp reads the current hp against the
        /// maximum. 0 when the base is 0.
        /// </summary>
        internal static double AttrPercent(Warrior warrior, AbilityType type)
        {
            if (type == AbilityType.HP)
            {
                return warrior.MaxHp > 0 ? warrior.CurrentHp / warrior.MaxHp : 0;
            }
            float baseValue = warrior.GetBaseAbility(type);
            return baseValue != 0 ? warrior.GetAbility(type) / baseValue : 0;
        }
    }

    public class FixValueGetter : ParamGetter
    {
        private double value;

        public FixValueGetter(double value)
        {
            this.value = value;
        }

        /// <summary>
        /// Turns the value, given times 10000, into the ratio it stands for.
        /// </summary>
        public void ModifyToScale()
        {
            value = ConfigsManager.ValueToScale((float)value);
        }

        internal override double Get(ConditionArgs args)
        {
            return value;
        }
    }

    public class TargetAttrGetter : ParamGetter
    {
        private AbilityType type;

        public TargetAttrGetter(AbilityType type)
        {
            this.type = type;
        }

        public bool IsScale()
        {
            return Ability.IsScaleAbilityType(type);
        }

        internal override double Get(ConditionArgs args)
        {
            return Attr(args.target, type);
        }
    }

    public class TargetAttrPercentGetter : ParamGetter
    {
        private AbilityType type;

        public TargetAttrPercentGetter(AbilityType type)
        {
            this.type = type;
        }

        internal override double Get(ConditionArgs args)
        {
            return AttrPercent(args.target, type);
        }
    }

    public class SourceAttrGetter : ParamGetter
    {
        private AbilityType type;

        public SourceAttrGetter(AbilityType type)
        {
            this.type = type;
        }

        internal override double Get(ConditionArgs args)
        {
            return Attr(args.source, type);
        }
    }

    public class SourceAttrPercentGetter : ParamGetter
    {
        private AbilityType type;

        public SourceAttrPercentGetter(AbilityType type)
        {
            this.type = type;
        }

        internal override double Get(ConditionArgs args)
        {
            return AttrPercent(args.source, type);
        }
    }

    /// <summary>
    /// 1 when the target carries the flag, else 0.
    /// </summary>
    public class TargetSpeFlagGetter : ParamGetter
    {
        private int flag;

        public TargetSpeFlagGetter(int flag)
        {
            this.flag = flag;
        }

        internal override double Get(ConditionArgs args)
        {
            return args.target.HasFlag(flag) ? 1 : 0;
        }
    }

    public class SourceSpeFlagGetter : ParamGetter
    {
        private int flag;

        public SourceSpeFlagGetter(int flag)
        {
            this.flag = flag;
        }

        internal override double Get(ConditionArgs args)
        {
            return args.source.HasFlag(flag) ? 1 : 0;
        }
    }

    /// <summary>
    /// A number from the battle's random sequence, from 0 up to 1.
    /// </summary>
    public class RandomGetter : ParamGetter
    {
        internal override double Get(ConditionArgs args)
        {
            return args.source.BattleManager.Random();
        }
    }

    /// <summary>
    /// 1 when the hit went as given (0 hit, 1 missed, 2 critical), else 0.
    /// </summary>
    public class AttackResultGetter : ParamGetter
    {
        private int result;

        public AttackResultGetter(int result)
        {
            this.result = result;
        }

        internal override double Get(ConditionArgs args)
        {
            return (int)args.result == result ? 1 : 0;
        }
    }

    /// <summary>
    /// 1 when the spell's attack type is the given one, else 0.
    /// </summary>
    public class AttackTypeGetter : ParamGetter
    {
        private int attackType;

        public AttackTypeGetter(int attackType)
        {
            this.attackType = attackType;
        }

        internal override double Get(ConditionArgs args)
        {
            return args.spell != null && (int)args.spell.attackType == attackType ? 1 : 0;
        }
    }

    /// <summary>
    /// 1 when the target is at least the given distance away, far enough to rush at, else 0.
    /// </summary>
    public class CanRushGetter : ParamGetter
    {
        private float distance;

        public CanRushGetter(float distance)
        {
            this.distance = distance;
        }

        internal override double Get(ConditionArgs args)
        {
            return args.source.DistanceTo(args.target) >= distance ? 1 : 0;
        }
    }

    /// <summary>
    /// The category of the target (0) or the source (1): 0 wall, 1 hero, 2 monster, 3 soldier.
    /// </summary>
    public class TargetRankGetter : ParamGetter
    {
        private int who;

        public TargetRankGetter(int who)
        {
            this.who = who;
        }

        internal override double Get(ConditionArgs args)
        {
            return (int)(who == 0 ? args.target : args.source).Config.category;
        }
    }

    /// <summary>
    /// The distance from the source to the target in cells, edge to edge (axis 0) or along the
    /// battle line only (any other axis).
    /// </summary>
    public class DistanceGetter : ParamGetter
    {
        private int axis;

        public DistanceGetter(int axis)
        {
            this.axis = axis;
        }

        internal override double Get(ConditionArgs args)
        {
            return axis == 0 ? args.source.DistanceTo(args.target) : System.Math.Abs(args.source.X - args.target.X);
        }
    }

    public class IsEnemyGetter : ParamGetter
    {
        internal override double Get(ConditionArgs args)
        {
            return args.source.Army != args.target.Army ? 1 : 0;
        }
    }

    /// <summary>
    /// The configs give warriors no sex, so every warrior reads 0.
    /// </summary>
    public class TargetSexGetter : ParamGetter
    {
        internal override double Get(ConditionArgs args)
        {
            return 0;
        }
    }

    public class SourceSexGetter : ParamGetter
    {
        internal override double Get(ConditionArgs args)
        {
            return 0;
        }
    }
}
