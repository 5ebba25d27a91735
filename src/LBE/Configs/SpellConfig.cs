namespace LBE.Configs
{
    /// <summary>
    /// One level of a spell. A spell is cast on a target that its targetGroup and targetPriority
    /// pick and that is within the caster's attack range. Each cast runs one of attackTimes
    /// (picked by possibility): the caster charges for doTime, then the hit lands (at once, or
    /// when the weapon arrives if WeaponSpeed is above 0), and the caster recovers until
    /// totalTime. A hit does ATTACK times attackRate plus AP times apRate plus extraDamage,
    /// against the armor of attackType, to the target and everyone within SplashRadius, then
    /// bounces bounceCount times, and applies the Effects.
    /// </summary>
    public class SpellConfig
    {
        public enum TriggerType
        {
            /// <summary>Cast whenever its cooldown is over (the normal attack among them).</summary>
            Normal = 0,
            /// <summary>The big spell: cast on a tap, or automatically, once energy reaches energyCost.</summary>
            Tap = 1,
            /// <summary>Not cast: its effects are applied when the fight starts.</summary>
            TRIGGERTYPE_PassiveBuff = 2,
        }

        public enum SpellExecuteType
        {
            Normal = 0,
        }

        public enum TargetPosition
        {
            /// <summary>The hit lands on the target.</summary>
            Target = 0,
            /// <summary>The hit lands around the caster.</summary>
            Self = 1,
        }

        public enum TargetPriority
        {
            Nearest = 0,
            Farthest = 1,
            LowestHp = 2,
            HighestHp = 3,
            Hero = 4,
            Random = 5,
        }

        public enum TargetPriority2
        {
            None = 0,
        }

        public enum BounceType
        {
            Nearest = 0,
            Random = 1,
        }

        public enum WeaponRepeatType
        {
            None = 0,
        }

        public class AttackTime
        {
            public int id;
            public float doTime;
            public float totalTime;
            public float possibility;
        }

        /// <summary>
        /// When conditions hold for the caster and its target, spellType is cast instead, at the
        /// same level.
        /// </summary>
        public class BranchSpellConfig
        {
            public Conditions conditions;
            public int spellType;
        }

        public int type;
        public int level;
        /// <summary>
        /// 0 for a normal attack; any other kind launches its effects when charging starts, and
        /// kind 3 is shown as a big spell.
        /// </summary>
        public int kind;
        public TriggerType triggerType;
        /// <summary>
        /// The chance that a Normal spell other than the first is cast when it is ready; 0 casts
        /// it always.
        /// </summary>
        public float triggerPossibility;
        public SpellExecuteType executeType;
        public AttackType attackType = AttackType.PHYSICAL;
        public TargetGroup targetGroup = TargetGroup.GROUP_ENEMY;
        public TargetPosition targetPosition = TargetPosition.Target;
        public TargetPriority targetPriority = TargetPriority.Nearest;
        public TargetPriority2 targetPriority2;
        public float coolDownTime;
        public float initialCD;
        public float energyCost;
        public float hurtDuration;
        public float delayTime;
        public float interruptPower;
        public float steelArmorPower;
        public int[] banFlags = new int[0];
        public float WeaponSpeed;
        public int weaponsCount;
        public WeaponRepeatType weaponRepeatType;
        public float weaponRepeatDelayTime;
        public AttackTime[] attackTimes;
        public int bounceCount;
        public float bouncePower;
        public BounceType bounceType;
        public float BounceRadius;
        public float AffectHeight;
        public float AffectWidth;
        public float SplashRadius;
        public bool isBad;
        public bool canBeDispeled;
        public float extraShoot;
        public float attackRate;
        public float apRate;
        public float extraDamage;
        public int autoSpellType;
        public int autoSpellLevel;
        public float autoSpellDuration;
        public float autoSpellDelay;
        public BranchSpellConfig[] branchs;
        public EffectConfig[] Effects = new EffectConfig[0];
        public int[] extras = new int[0];

        /// <summary>
        /// Whether this is a big spell, cast on a tap.
        /// </summary>
        public bool IsTapToLaunch
        {
            get { return triggerType == TriggerType.Tap; }
        }

        public SpellConfig(int type, int level)
        {
            this.type = type;
            this.level = level;
        }

        /// <summary>
        /// A copy to change for one warrior; its effects and other tables are shared.
        /// </summary>
        public SpellConfig Clone()
        {
            return (SpellConfig)MemberwiseClone();
        }

        public void SetExtra(int[] extras)
        {
            this.extras = extras;
        }
    }
}
