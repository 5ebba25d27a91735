namespace LBE.Configs
{
    /// <summary>
    /// What a spell does besides its hit. extra0..extra2 depend on the modifier: Damage takes
    /// extra0 plus extra1 times the caster's attack of the spell's type; Heal gives extra0 plus
    /// extra1 times the caster's magic attack; Ability changes the attribute extra0 by extra1 for
    /// extra2 seconds (0: for the whole fight); Flag sets flag extra0 (and flags) for extra1
    /// seconds; Energy gives extra0 energy; Dispel removes the dispellable effects that are bad
    /// (extra0 0) or good (extra0 1).
    /// An effect with a registerTarget is not applied by the hit: it waits on those warriors and
    /// is applied whenever one of them reaches registerMoment.
    /// </summary>
    public class EffectConfig
    {
        public enum Modifier
        {
            Damage = 0,
            Heal = 1,
            Ability = 2,
            Flag = 3,
            Energy = 4,
            Dispel = 5,
        }

        public enum TargetSelector
        {
            Target = 0,
            Source = 1,
            AllEnemies = 2,
            AllFriends = 3,
        }

        public enum RegisterTarget
        {
            Self = 0,
            Friends = 1,
            Enemies = 2,
        }

        public enum RegisterMoment
        {
            Start = 0,
            Attack = 1,
            Hurt = 2,
            Kill = 3,
        }

        public Modifier modifier;
        public double extra0;
        public double extra1;
        public double extra2;
        public TargetSelector targetSelector;
        public RegisterTarget? registerTarget;
        public RegisterMoment registerMoment;
        public Conditions conditions;
        public int[] flags = new int[0];

        public EffectConfig(Modifier modifier, double extra0, double extra1, double extra2)
        {
            this.modifier = modifier;
            this.extra0 = extra0;
            this.extra1 = extra1;
            this.extra2 = extra2;
        }
    }
}
