using System;
using LBE.Configs;

namespace LBE.Actions
{
    /// <summary>
    /// One attack a warrior releases. A melee attack lands at once and lasts no time; a weapon
    /// (WeaponAction) flies for Duration seconds first.
    /// </summary>
    public class WarAction
    {
        public Warrior Source { get; private set; }
        public Warrior FirstTarget { get; protected set; }
        public SpellConfig SpellConfig { get; private set; }
        public float Duration { get; protected set; }

        internal WarAction(Warrior source, Warrior firstTarget, SpellConfig spellConfig)
        {
            Source = source;
            FirstTarget = firstTarget;
            SpellConfig = spellConfig;
        }
    }

    /// <summary>
    /// A weapon flying from SourceWorld to TargetWorld; Progress runs from 0 to 1 over Duration.
    /// When it bounces on to a new target it flies again from where it hit (OnRestart); OnFinish
    /// is raised when it is done.
    /// </summary>
    public class WeaponAction : WarAction
    {
        public event Action OnRestart;
        public event Action OnFinish;

        private BattleManager battleManager;
        private float startX;
        private float startZ;
        protected float targetX;
        protected float targetZ;
        private float elapsed;
        internal Bullet bullet;

        internal WeaponAction(Warrior source, Warrior firstTarget, SpellConfig spellConfig, float startX, float startZ, float targetX, float targetZ)
            : base(source, firstTarget, spellConfig)
        {
            battleManager = source.BattleManager;
            Fly(startX, startZ, targetX, targetZ);
        }

        public float Progress
        {
            get { return Duration > 0 ? Math.Min(1, elapsed / Duration) : 1; }
        }

        public float SourceWorldX
        {
            get { return battleManager.EngineToWorldX(startX); }
        }

        public float SourceWorldZ
        {
            get { return battleManager.EngineToWorldZ(startZ); }
        }

        public float TargetWorldX
        {
            get { return battleManager.EngineToWorldX(targetX); }
        }

        public float TargetWorldZ
        {
            get { return battleManager.EngineToWorldZ(targetZ); }
        }

        internal float TargetX
        {
            get { return targetX; }
        }

        internal float TargetZ
        {
            get { return targetZ; }
        }

        private void Fly(float fromX, float fromZ, float toX, float toZ)
        {
            startX = fromX;
            startZ = fromZ;
            targetX = toX;
            targetZ = toZ;
            elapsed = 0;
            float distance = (float)Math.Sqrt((toX - fromX) * (toX - fromX) + (toZ - fromZ) * (toZ - fromZ));
            Duration = distance / SpellConfig.WeaponSpeed;
        }

        /// <summary>
        /// Moves the weapon on by one frame; true when it has arrived.
        /// </summary>
        internal virtual bool Update(float deltaTime)
        {
            elapsed += deltaTime;
            return elapsed >= Duration;
        }

        internal void Restart(Warrior target)
        {
            FirstTarget = target;
            Fly(targetX, targetZ, target.X, target.Z);
            if (OnRestart != null)
            {
                OnRestart();
            }
        }

        internal void Finish()
        {
            if (OnFinish != null)
            {
                OnFinish();
            }
        }
    }

    /// <summary>
    /// A weapon that follows its target while it moves; it lands on the target wherever it is.
    /// </summary>
    public class TraceWeaponAction : WeaponAction
    {
        internal TraceWeaponAction(Warrior source, Warrior firstTarget, SpellConfig spellConfig, float startX, float startZ)
            : base(source, firstTarget, spellConfig, startX, startZ, firstTarget.X, firstTarget.Z)
        {
        }

        internal override bool Update(float deltaTime)
        {
            if (!FirstTarget.IsDead)
            {
                targetX = FirstTarget.X;
                targetZ = FirstTarget.Z;
            }
            return base.Update(deltaTime);
        }
    }

    /// <summary>
    /// The blow an attack carries to one target: who struck, with which spell, at what power
    /// (1, less after each bounce).
    /// </summary>
    public class Bullet
    {
        public Warrior Source { get; private set; }
        public Warrior Target { get; internal set; }
        public SpellConfig SpellConfig { get; private set; }
        public float Power { get; internal set; }
        internal int bouncesLeft;
        internal System.Collections.Generic.List<Warrior> hit = new System.Collections.Generic.List<Warrior>();

        internal Bullet(Warrior source, Warrior target, SpellConfig spellConfig)
        {
            Source = source;
            Target = target;
            SpellConfig = spellConfig;
            Power = 1;
            bouncesLeft = spellConfig.bounceCount;
        }
    }
}
