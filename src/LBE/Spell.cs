using System;
using LBE.Configs;

namespace LBE
{
    /// <summary>
    /// A spell as one warrior holds it in a fight: its config, its cooldown and the attack it is
    /// running.
    /// </summary>
    public class Spell
    {
        public SpellConfig config;
        internal Warrior owner;
        internal float coolDown;
        private SpellConfig.AttackTime attackTime;

        internal Spell(Warrior owner, SpellConfig config)
        {
            this.owner = owner;
            this.config = config;
            coolDown = config.initialCD;
        }

        public int Type
        {
            get { return config.type; }
        }

        public int Level
        {
            get { return config.level; }
        }

        /// <summary>
        /// The index of the attack in config.attackTimes being run (0 before any).
        /// </summary>
        public int AttackId
        {
            get { return attackTime != null ? attackTime.id : 0; }
        }

        public float AttackDoTime
        {
            get { return attackTime != null ? attackTime.doTime : 0; }
        }

        internal float AttackTotalTime
        {
            get { return attackTime != null ? Math.Max(attackTime.totalTime, attackTime.doTime) : 0; }
        }

        internal bool IsReady
        {
            get { return coolDown <= 0; }
        }

        /// <summary>
        /// Whether one of the caster's flags forbids this spell.
        /// </summary>
        internal bool IsBanned
        {
            get
            {
                foreach (int flag in config.banFlags)
                {
                    if (owner.HasFlag(flag))
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Starts a cast: picks one of the attacks by its possibility and restarts the cooldown.
        /// </summary>
        internal void Start()
        {
            SpellConfig.AttackTime[] times = config.attackTimes;
            attackTime = times != null && times.Length > 0 ? times[0] : null;
            if (times != null && times.Length > 1)
            {
                float total = 0;
                foreach (SpellConfig.AttackTime time in times)
                {
                    total += time.possibility;
                }
                float pick = owner.BattleManager.Random() * total;
                foreach (SpellConfig.AttackTime time in times)
                {
                    attackTime = time;
                    pick -= time.possibility;
                    if (pick < 0)
                    {
                        break;
                    }
                }
            }
            coolDown = config.coolDownTime;
        }
    }

    /// <summary>
    /// A hero's big spell: it costs energy and is cast when the player taps the hero, or by
    /// itself while the army casts automatically.
    /// </summary>
    public class BigSpell : Spell
    {
        /// <summary>
        /// Raised when the spell is cast.
        /// </summary>
        public event Action Trigged;

        internal BigSpell(Warrior owner, SpellConfig config)
            : base(owner, config)
        {
        }

        /// <summary>
        /// How full the caster's energy is for this spell, from 0 to 1.
        /// </summary>
        public float CDRate
        {
            get { return config.energyCost > 0 ? Math.Min(1, owner.Energy / config.energyCost) : 1; }
        }

        /// <summary>
        /// 1 while the caster could cast the spell (see ValidState), else 0.
        /// </summary>
        public int Status
        {
            get { return ValidState ? 1 : 0; }
        }

        /// <summary>
        /// Whether the caster is in a state to cast: fighting, free to act and not casting it
        /// already.
        /// </summary>
        public bool ValidState
        {
            get { return owner.IsFighting && owner.CanAct && !IsBanned && owner.CurrentSpell != this; }
        }

        /// <summary>
        /// Seconds until the caster's energy reaches the cost; 0 when it has, and
        /// float.MaxValue when its energy does not grow by itself.
        /// </summary>
        public float EstimateReadyWaitTime
        {
            get
            {
                float missing = config.energyCost - owner.Energy;
                if (missing <= 0)
                {
                    return 0;
                }
                float perSecond = owner.GetAbility(AbilityType.ENERGY_RESTORE_PER_SEC);
                return perSecond > 0 ? missing / perSecond : float.MaxValue;
            }
        }

        internal bool HasEnergy
        {
            get { return owner.Energy >= config.energyCost; }
        }

        internal void RaiseTrigged()
        {
            if (Trigged != null)
            {
                Trigged();
            }
        }
    }
}
