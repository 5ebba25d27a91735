/*
 * Simulates one warrior through a fight. The constructor sums its attributes once into a base
 * table, and every GetAbility read adds the current buffs on top. Each Update runs effects and
 * regeneration first, then the state machine. A cast goes from Cast through UpdateAction to
 * Release, then to Land for each target or bounce, which calls Hit, DealDamage and ApplyEffects
 * and ends in TakeDamage, Heal or Die on the warriors struck. Buffs, flags and registered effects
 * live on the warrior that carries them, and the warrior that applied them stays recorded as their
 * source.
 */
using System;
using System.Collections.Generic;
using LBE.Actions;
using LBE.Configs;
using LBE.Data;

namespace LBE
{
    /// <summary>
    /// A warrior in a fight, or standing alone to show its attributes (then it has no
    /// BattleManager). Positions are in cells: X runs along the battle line from the left side's
    /// back edge, Z down the rows; a warrior's X and Z are its centre.
    /// Each frame of the fight a warrior that is free to act casts its big spell if it may, else
    /// the first ready spell that has a target in range, else walks to the nearest enemy.
    /// </summary>
    public class Warrior
    {
        public enum State
        {
            /// <summary>Placed, before the fight starts.</summary>
            eIdling = 0,
            /// <summary>The first moments of the fight.</summary>
            eBegin,
            /// <summary>
            /// Set when the warrior is in range but casts nothing, when an action ends, after an
            /// interrupt, while faint, and once eBegin has lasted BEGIN_TIME.
            /// </summary>
            eStanding,
            /// <summary>
            /// Set by Walk on each frame the warrior steps toward its nearest enemy.
            /// </summary>
            eWalking,
            /// <summary>
            /// Counted by IsMoving together with eWalking.
            /// </summary>
            eMoving,
            /// <summary>No enemy left to walk to.</summary>
            eWaiting,
            /// <summary>
            /// Lasts from Cast until actionTime reaches the attack's doTime and Release runs; only
            /// in this state can the attack be interrupted.
            /// </summary>
            eCharging,
            /// <summary>
            /// Lasts from Release until the attack's total time has passed, then the warrior goes
            /// back to eStanding.
            /// </summary>
            eAttacking,
            /// <summary>
            /// Held as long as FLAG_FROZEN is on; leaving it raises eResumeFromFrozen through
            /// OnAddEffect.
            /// </summary>
            eFrozen,
            /// <summary>
            /// Set by Die; Update returns at once for a warrior in this state, so it never leaves
            /// it.
            /// </summary>
            eDead,
            /// <summary>
            /// Set by End for a warrior of the winning side that is still alive.
            /// </summary>
            eSuccess,
            /// <summary>
            /// Set by End for a warrior of the losing side that is still alive.
            /// </summary>
            eFail,
        }

        /// <summary>
        /// A warrior carrying this flag cannot act; one carrying FLAG_FROZEN is frozen still.
        /// </summary>
        public const int FLAG_FAINT = 1;
        /// <summary>
        /// Freezing also stops the warrior's clock, because StateTimeScale gives 0 while it is on,
        /// so its cooldowns and its charging both pause.
        /// </summary>
        public const int FLAG_FROZEN = 2;

        /// <summary>
        /// Seconds spent in eBegin before the warrior may act, counted in unscaled frame time.
        /// </summary>
        private const float BEGIN_TIME = 0.5f;
        /// <summary>
        /// Multiplier for a critical blow before VIOLENCE is added; for example, VIOLENCE 0.2 makes
        /// a critical blow deal 1.7 times the damage.
        /// </summary>
        private const float CRITICAL_DAMAGE = 1.5f;
        /// <summary>
        /// Period of hp and energy regeneration and of damage-over-time ticks, in seconds.
        /// </summary>
        private const float TICK_TIME = 1f;

        /// <summary>
        /// One timed or permanent change to an attribute. GetAbility sums the values of every buff
        /// of a type, and the eDamageHp types also hurt the carrier on each tick.
        /// </summary>
        private class Buff
        {
            /// <summary>
            /// Several buffs of the same type stack by adding their values.
            /// </summary>
            public AbilityType type;
            public float value;
            /// <summary>
            /// Counts down by unscaled frame time and only matters while permanent is false.
            /// </summary>
            public float timeLeft;
            /// <summary>
            /// True when the duration given was 0 or less.
            /// </summary>
            public bool permanent;
            /// <summary>
            /// Time gathered toward the next damage tick. It starts at 0, so the first tick comes
            /// one TICK_TIME after the buff is added.
            /// </summary>
            public float tickTime;
            /// <summary>
            /// Dispel reads this spell's canBeDispeled and isBad, and damage ticks report its type.
            /// </summary>
            public SpellConfig spell;
            /// <summary>
            /// Damage ticks are credited to this warrior, so it can be the killer.
            /// </summary>
            public Warrior source;
        }

        /// <summary>
        /// How long a flag stays on. A flag has a single entry in flags, however many effects have
        /// set it.
        /// </summary>
        private class FlagTime
        {
            public float timeLeft;
            public bool permanent;
            /// <summary>
            /// The spell of the first AddFlag call for this flag; later calls only lengthen the
            /// time, so Dispel judges the flag by this spell.
            /// </summary>
            public SpellConfig spell;
        }

        /// <summary>
        /// An effect waiting on its holder for a moment such as an attack, a hurt or a kill. Fire
        /// has source apply the effect when that moment comes.
        /// </summary>
        private class Registration
        {
            public EffectConfig effect;
            public SpellConfig spell;
            public Warrior source;
        }

        /// <summary>
        /// Carries a negative amount for damage and a positive one for healing. OnDetailedDeltaHp
        /// is raised just before it with the same arguments.
        /// </summary>
        public event Action<Warrior, int, float, DamageType> OnDeltaHp;
        public event Action<Warrior, int, float, DamageType> OnDetailedDeltaHp;
        /// <summary>
        /// Reports the change actually made after clamping and is never raised with 0.
        /// </summary>
        public event Action<Warrior, int, float> OnDeltaEnergy;
        /// <summary>
        /// Arguments are (new, old). It is raised only when the state really changes, although
        /// SetState always resets stateTime.
        /// </summary>
        public event Action<State, State> OnStateChanged;
        /// <summary>
        /// Raised at release with either the weapon sent flying or the instant action.
        /// </summary>
        public event Action<WarAction> OnStartAction;
        /// <summary>
        /// Gives (spell type, attribute, value) for each buff added. It is also raised with
        /// eResumeFromFrozen when a freeze ends.
        /// </summary>
        public event Action<int, AbilityType, float> OnAddEffect;
        /// <summary>
        /// Gives the attribute of each buff removed, whether it expired or was dispelled.
        /// </summary>
        public event Action<AbilityType> OnRemoveEffect;
        public event Action<int> OnFlagOn;
        public event Action<int> OnFlagOff;
        /// <summary>
        /// Raised on the warrior that dodged, with that warrior and the bullet that missed it.
        /// </summary>
        public event Action<Warrior, Bullet> OnMiss;
        /// <summary>
        /// A tap on the big spell that could not be cast: (spell type, 1 for too little energy).
        /// </summary>
        public event Action<int, int> BigSpellFailed;
        /// <summary>
        /// Gives the type of a spell broken off before its release.
        /// </summary>
        public event Action<int> SpellInterrupted;

        /// <summary>
        /// Attributes summed once by ComputeBaseAbilities; a missing key reads as 0.
        /// </summary>
        private Dictionary<AbilityType, float> baseAbilities = new Dictionary<AbilityType, float>();
        private List<Buff> buffs = new List<Buff>();
        /// <summary>
        /// Keyed by flag number, so each flag is either on or off.
        /// </summary>
        private Dictionary<int, FlagTime> flags = new Dictionary<int, FlagTime>();
        /// <summary>
        /// Effects that this or other warriors registered here; Register keeps one entry per effect
        /// and source.
        /// </summary>
        private List<Registration> registrations = new List<Registration>();
        /// <summary>
        /// Kept in config order. TryCast tries index 0 last.
        /// </summary>
        private List<Spell> spells = new List<Spell>();
        /// <summary>
        /// The first Tap spell, which is also kept in spells; it is null for a wall or for a
        /// warrior without such a spell.
        /// </summary>
        private BigSpell bigSpell;
        /// <summary>
        /// Not null from Cast until the action ends, is interrupted, the fight ends or the warrior
        /// dies; while it is set, Update only advances the action.
        /// </summary>
        private Spell currentSpell;
        /// <summary>
        /// Set by Cast to the spell's target and by Walk to the nearest enemy, which is null when
        /// none is left.
        /// </summary>
        private Warrior target;
        private State state = State.eIdling;
        /// <summary>
        /// Reset by every SetState but only counted during eBegin.
        /// </summary>
        private float stateTime;
        /// <summary>
        /// Scaled time since the current cast began, compared with the attack's doTime and total
        /// time.
        /// </summary>
        private float actionTime;
        /// <summary>
        /// Set once the current attack has let go; from then on Interrupt ignores the spell.
        /// </summary>
        private bool released;
        /// <summary>
        /// A tap that passed the energy check. It stays set until TryCast finds a target for the
        /// big spell.
        /// </summary>
        private bool tapRequested;
        private float tickTime;
        /// <summary>
        /// Unit direction of the last step, kept after walking stops.
        /// </summary>
        private float dirX;
        private float dirZ;
        /// <summary>
        /// Cell position the current attack aims at, fixed at Cast: the target's position at that
        /// moment, or the caster's own for a self spell.
        /// </summary>
        private float attackX;
        private float attackZ;

        /// <summary>
        /// Centre in cells; only Walk moves it during a fight.
        /// </summary>
        internal float X;
        internal float Z;

        public Army Army { get; private set; }
        public WarriorInfo WarriorInfo { get; private set; }
        public int Id { get; private set; }
        public float CurrentHp { get; private set; }
        public float Energy { get; private set; }

        /// <summary>
        /// Attributes are summed first because MaxHp and ENERGY_INITIAL need them. A negative
        /// serverHp or serverEnergy falls back to full MaxHp or to the initial-energy attribute. A
        /// larger server hp is cut to the maximum, so serverHp 1500 with MaxHp 1200 starts the
        /// warrior at 1200.
        /// </summary>
        internal Warrior(Army army, WarriorInfo info, int id, float x, float z)
        {
            Army = army;
            WarriorInfo = info;
            Id = id;
            X = x;
            Z = z;
            ComputeBaseAbilities();
            // A wall gets no spells at all, so it never casts and has no big spell.
            if (!IsWall)
            {
                foreach (SpellConfig config in info.GetSpells())
                {
                    // Only the first Tap spell becomes the big spell. A later Tap spell is kept as
                    // an ordinary Spell, and TryCast never casts it because its trigger is not
                    // Normal.
                    if (config.triggerType == SpellConfig.TriggerType.Tap && bigSpell == null)
                    {
                        bigSpell = new BigSpell(this, config);
                        spells.Add(bigSpell);
                    }
                    else
                    {
                        spells.Add(new Spell(this, config));
                    }
                }
            }
            CurrentHp = info.serverHp >= 0 ? Math.Min(info.serverHp, MaxHp) : MaxHp;
            Energy = info.serverEnergy >= 0 ? info.serverEnergy : GetAbility(AbilityType.ENERGY_INITIAL);
        }

        /// <summary>
        /// Read through Army, so a warrior standing alone gets null here; the world-position
        /// members return 0 in that case.
        /// </summary>
        public BattleManager BattleManager
        {
            get { return Army.BattleManager; }
        }

        public WarriorConfig Config
        {
            get { return WarriorInfo.config; }
        }

        public int Type
        {
            get { return Config.type; }
        }

        public int Star
        {
            // The star is 0 for any warrior whose info is not a HeroInfo.
            get { return WarriorInfo is HeroInfo ? ((HeroInfo)WarriorInfo).star : 0; }
        }

        public bool IsHero
        {
            // Decided by the runtime class of the warrior, not by its info.
            get { return this is Hero; }
        }

        public bool IsWall
        {
            get { return WarriorInfo.IsWall; }
        }

        public float InitialLeftGrid
        {
            get { return WarriorInfo.leftGrid; }
        }

        public float InitialTopGrid
        {
            get { return WarriorInfo.topGrid; }
        }

        #region attributes

        /// <summary>
        /// The attributes as they are now, effects included.
        /// </summary>
        public Ability[] Abilities
        {
            // Lists every type from HP to hpMaxPer in enum order, then five FINAL_ABILITY entries
            // that repeat the armor, attack, hp, magic resist and speed values under other keys.
            get
            {
                List<Ability> abilities = new List<Ability>();
                for (AbilityType type = AbilityType.HP; type <= AbilityType.hpMaxPer; type++)
                {
                    abilities.Add(new Ability(type, GetAbility(type)));
                }
                abilities.Add(new Ability(AbilityType.FINAL_ABILITY_ARMOR, GetAbility(AbilityType.PHYSICAL_ARMOR)));
                abilities.Add(new Ability(AbilityType.FINAL_ABILITY_ATTACK, GetAbility(AbilityType.ATTACK)));
                abilities.Add(new Ability(AbilityType.FINAL_ABILITY_HP, GetAbility(AbilityType.HP)));
                abilities.Add(new Ability(AbilityType.FINAL_ABILITY_MAGIC_RESIST, GetAbility(AbilityType.MAGIC_ARMOR)));
                abilities.Add(new Ability(AbilityType.FINAL_ABILITY_SPEED, GetAbility(AbilityType.ACTIONSPEED)));
                return abilities.ToArray();
            }
        }

        /// <summary>
        /// Includes buffs and hpMaxPer, so it can change during a fight; AddBuff and RemoveBuff
        /// keep CurrentHp within it.
        /// </summary>
        public float MaxHp
        {
            get { return GetAbility(AbilityType.HP); }
        }

        public float HpRate
        {
            // A maximum of 0 or less gives a rate of 0 instead of a division by zero.
            get { return MaxHp > 0 ? CurrentHp / MaxHp : 0; }
        }

        /// <summary>
        /// The chance to hit, from the hit points.
        /// </summary>
        public float Shoot
        {
            // The configs turn the points into a rate, and Hit subtracts it from the target's
            // dodge rate.
            get { return ConfigsManager.Instance.GetShootRate(GetAbility(AbilityType.SHOOT)); }
        }

        /// <summary>
        /// The chance to dodge, from the dodge points.
        /// </summary>
        public float Miss
        {
            get { return ConfigsManager.Instance.GetDodgeRate(GetAbility(AbilityType.DODGE)); }
        }

        public float Critical
        {
            // Hit lowers this rate by the target's Tenacity.
            get { return ConfigsManager.Instance.GetCriticalRate(GetAbility(AbilityType.CRITICAL)); }
        }

        public float Tenacity
        {
            get { return ConfigsManager.Instance.GetTenacityRate(GetAbility(AbilityType.TENACITY)); }
        }

        public float GetAbility(AbilityType type)
        {
            return Compute(type, true);
        }

        /// <summary>
        /// An attribute without the effects on the warrior.
        /// </summary>
        public float GetBaseAbility(AbilityType type)
        {
            return Compute(type, false);
        }

        /// <summary>
        /// Adds the base value to every buff of the same type, plus the extra buff types some
        /// attributes take, then scales HP, ATTACK and AP by their percentage attributes. For
        /// example, base ATTACK 100 with an eAddAtk buff of 20 and phyAtkPer 0.1 gives (100 + 20) ×
        /// 1.1 = 132.
        /// </summary>
        private float Compute(AbilityType type, bool withBuffs)
        {
            float value;
            baseAbilities.TryGetValue(type, out value);
            // GetBaseAbility skips this step, and the percentage applied below then also comes
            // from base values only.
            if (withBuffs)
            {
                value += BuffSum(type);
                switch (type)
                {
                    case AbilityType.ATTACK:
                    case AbilityType.AP:
                        // ATTACK and AP both take the flat eAddAtk and eReduceAtk buffs.
                        value += BuffSum(AbilityType.eAddAtk) - BuffSum(AbilityType.eReduceAtk);
                        break;
                    case AbilityType.PHYSICAL_ARMOR:
                    case AbilityType.MAGIC_ARMOR:
                        // The three eDamageDef types lower both physical and magic armor, and the
                        // result can go below 0.
                        value -= BuffSum(AbilityType.eDamageDef) + BuffSum(AbilityType.eDamageDef2) + BuffSum(AbilityType.eDamageDef3);
                        break;
                    case AbilityType.CRITICAL:
                        value += BuffSum(AbilityType.eAddCriRate);
                        break;
                }
            }
            // The percentage types fall to the default branch in their own Compute call, so the
            // recursion stops after one level.
            switch (type)
            {
                case AbilityType.HP:
                    return value * (1 + Compute(AbilityType.hpMaxPer, withBuffs));
                case AbilityType.ATTACK:
                    return value * (1 + Compute(AbilityType.phyAtkPer, withBuffs));
                case AbilityType.AP:
                    return value * (1 + Compute(AbilityType.magAtkPer, withBuffs));
                default:
                    return value;
            }
        }

        /// <summary>
        /// Walks every buff on each call, so one ATTACK read scans the list several times.
        /// </summary>
        private float BuffSum(AbilityType type)
        {
            float sum = 0;
            foreach (Buff buff in buffs)
            {
                if (buff.type == type)
                {
                    sum += buff.value;
                }
            }
            return sum;
        }

        /// <summary>
        /// Adds to any value already there, so config, equipment, gems, glyphs and tech all stack.
        /// </summary>
        private void AddBase(AbilityType type, float value)
        {
            float old;
            baseAbilities.TryGetValue(type, out old);
            baseAbilities[type] = old + value;
        }

        private void AddBase(Ability[] abilities)
        {
            if (abilities != null)
            {
                foreach (Ability ability in abilities)
                {
                    AddBase(ability.type, ability.value);
                }
            }
        }

        /// <summary>
        /// Indexes past the end read the last entry and an empty array reads 0; for example, {5, 8,
        /// 12} at star 5 gives 12.
        /// </summary>
        private static float At(float[] values, int index)
        {
            return values.Length == 0 ? 0 : values[Math.Min(index, values.Length - 1)];
        }

        /// <summary>
        /// Sums what the warrior's config, level, star, equipment, gems, mastery, glyphs and its
        /// army's tech give it.
        /// </summary>
        private void ComputeBaseAbilities()
        {
            WarriorConfig config = Config;
            // A wall's only attribute is its server hp; the config values and growth are skipped.
            if (IsWall)
            {
                AddBase(AbilityType.HP, WarriorInfo.serverHp);
                return;
            }
            AddBase(config.abilities);
            int level = WarriorInfo.level;
            int star = Star;
            bool byStar = config.starConfSupport;
            // Each stat is factor0 plus a growth times the level, where the growth comes from the
            // star's entry of the Grow array under starConfSupport and from factor1 otherwise. For
            // example, hpFactor0 500, hpGrow {10, 20, 30}, star 1 and level 10 give 500 + 20 × 10
            // = 700.
            AddBase(AbilityType.HP, config.hpFactor0 + (byStar ? At(config.hpGrow, star) : config.hpFactor1) * level);
            AddBase(AbilityType.ATTACK, config.attackFactor0 + (byStar ? At(config.attackGrow, star) : config.attackFactor1) * level);
            AddBase(AbilityType.AP, config.apFactor0 + (byStar ? At(config.apGrow, star) : config.apFactor1) * level);
            AddBase(AbilityType.PHYSICAL_ARMOR, config.physicalArmorFactor0 + (byStar ? At(config.physicalArmorGrow, star) : config.physicalArmorFactor1) * level);
            AddBase(AbilityType.MAGIC_ARMOR, config.magicArmorFactor0 + (byStar ? At(config.magicArmorGrow, star) : config.magicArmorFactor1) * level);

            HeroInfo hero = WarriorInfo as HeroInfo;
            if (hero != null)
            {
                ConfigsManager configs = ConfigsManager.Instance;
                // EquipsInfo holds flat pairs of (equip id, level), and an odd trailing entry is
                // ignored. Each ability of the equip adds baseValue plus growValue times that
                // level.
                for (int i = 0; i + 1 < hero.EquipsInfo.Length; i += 2)
                {
                    EquipConfig equip = configs.GetEquipConfig(hero.EquipsInfo[i]);
                    if (equip != null)
                    {
                        for (int j = 0; j < equip.abilityTypes.Length; j++)
                        {
                            AddBase(equip.abilityTypes[j], equip.baseValue[j] + equip.growValue[j] * hero.EquipsInfo[i + 1]);
                        }
                    }
                }
                // GemsInfo comes in triples, and only the middle entry of each is read, as the gem
                // config id.
                for (int i = 0; i + 2 < hero.GemsInfo.Length; i += 3)
                {
                    AttachmentConfig gem = configs.GetGemConfig(hero.GemsInfo[i + 1]);
                    if (gem != null)
                    {
                        AddBase(gem.abilities);
                    }
                }
                AddBase(configs.GetMasterAbilities(config.masterType, hero.masterLevel));
                Dictionary<int, int> setCounts = new Dictionary<int, int>();
                // Each glyph is an id followed by pairs of (affix, value). Its template abilities
                // are added, then each affix the configs know, with scale-type values converted by
                // ValueToScale. Glyphs are also counted by set type so that the set bonuses can be
                // looked up afterwards.
                foreach (int[] glyph in hero.GlyphInfo)
                {
                    AttachmentConfig template = configs.GetGlyphConfig(glyph[0]);
                    if (template != null)
                    {
                        AddBase(template.abilities);
                    }
                    for (int i = 1; i + 1 < glyph.Length; i += 2)
                    {
                        AbilityType affix;
                        if (configs.TryGetGlyphAffixType(glyph[i], out affix))
                        {
                            AddBase(affix, Ability.IsScaleAbilityType(affix) ? ConfigsManager.ValueToScale(glyph[i + 1]) : glyph[i + 1]);
                        }
                    }
                    int setType = configs.GetGlyphSetType(glyph[0]);
                    int count;
                    setCounts.TryGetValue(setType, out count);
                    setCounts[setType] = count + 1;
                }
                foreach (KeyValuePair<int, int> set in setCounts)
                {
                    // The configs give the bonus for a set at the number of its glyphs worn; a
                    // count with no bonus returns null and adds nothing.
                    AttachmentConfig setConfig = configs.GetGlyphSetConfig(set.Key, set.Value);
                    if (setConfig != null)
                    {
                        AddBase(setConfig.abilities);
                    }
                }
            }

            // Tech items aimed at warriors name a rune through abilityType and value and count
            // only for heroes. Any other item adds its value straight to the attribute numbered by
            // its abilityType.
            if (Army.ArmyInfo.TechSegments != null)
            {
                foreach (TechSegment segment in Army.ArmyInfo.TechSegments)
                {
                    if (segment == null || segment.techInfo == null)
                    {
                        continue;
                    }
                    foreach (TechItem item in segment.techInfo.GetItems())
                    {
                        if (item.target == TechTarget.Warrior)
                        {
                            // A rune: its gid and quality.
                            RuneConfig rune = ConfigsManager.Instance.GetRuneConfig(item.abilityType, (int)item.value);
                            if (rune != null && hero != null)
                            {
                                AddBase(rune.abilities);
                            }
                        }
                        else
                        {
                            AddBase((AbilityType)item.abilityType, item.value);
                        }
                    }
                }
            }
        }

        #endregion

        #region state

        public State WarriorState
        {
            get { return state; }
        }

        public bool IsDead
        {
            get { return state == State.eDead; }
        }

        public bool IsIdling
        {
            get { return state == State.eIdling; }
        }

        public bool IsMoving
        {
            get { return state == State.eWalking || state == State.eMoving; }
        }

        /// <summary>
        /// False for a warrior standing alone, once the battle stops fighting, or after death.
        /// </summary>
        public bool IsFighting
        {
            get { return BattleManager != null && BattleManager.IsFighting && !IsDead; }
        }

        public bool IsFaint
        {
            get { return HasFlag(FLAG_FAINT); }
        }

        /// <summary>
        /// Whether the warrior is casting its big spell.
        /// </summary>
        public bool IsSpelling
        {
            get { return currentSpell != null && currentSpell == bigSpell; }
        }

        internal bool CanAct
        {
            // BigSpell.ValidState reads this, and Update has its own checks for faint and frozen.
            get { return !IsDead && !HasFlag(FLAG_FAINT) && !HasFlag(FLAG_FROZEN); }
        }

        /// <summary>
        /// The speed of the warrior's actions (and animations): 0 while frozen, faster with
        /// ACTIONSPEED.
        /// </summary>
        public float StateTimeScale
        {
            // Scales cooldowns and action time in Update. It never drops below 0.1, so ACTIONSPEED
            // −2 gives 0.1 rather than a negative speed, and ACTIONSPEED 0.5 gives 1.5.
            get { return HasFlag(FLAG_FROZEN) ? 0 : Math.Max(0.1f, 1 + GetAbility(AbilityType.ACTIONSPEED)); }
        }

        public IEnumerable<int> Flags
        {
            // Returns a copy of the keys, so callers may hold it while flags change.
            get { return new List<int>(flags.Keys); }
        }

        public bool HasFlag(int flag)
        {
            return flags.ContainsKey(flag);
        }

        /// <summary>
        /// Always resets stateTime, even when the state stays the same, but raises OnStateChanged
        /// only on a real change.
        /// </summary>
        private void SetState(State newState)
        {
            State oldState = state;
            state = newState;
            stateTime = 0;
            if (OnStateChanged != null && newState != oldState)
            {
                OnStateChanged(newState, oldState);
            }
        }

        #endregion

        #region spells

        public IEnumerable<Spell> Spells
        {
            get { return spells; }
        }

        public BigSpell BigSpell
        {
            get { return bigSpell; }
        }

        public Spell CurrentSpell
        {
            get { return currentSpell; }
        }

        public int CurrentSpellType
        {
            get { return currentSpell != null ? currentSpell.Type : 0; }
        }

        /// <summary>
        /// The warrior the current spell is aimed at, or the one it walks to.
        /// </summary>
        public Warrior FirstTraceTarget
        {
            get { return target; }
        }

        public bool HasSpell(int spellType)
        {
            // Matches by spell type, so the big spell counts too.
            return spells.Exists(e => e.Type == spellType);
        }

        #endregion

        #region position

        public float WorldX
        {
            // Converts engine cells to world units through the battle.
            get { return BattleManager != null ? BattleManager.EngineToWorldX(X) : 0; }
        }

        public float WorldZ
        {
            get { return BattleManager != null ? BattleManager.EngineToWorldZ(Z) : 0; }
        }

        public float WorldMovingDirectionX
        {
            // X is mirrored when the battle is shown reversed, and Z is always negated.
            get { return BattleManager != null && BattleManager.IsRevertShow ? -dirX : dirX; }
        }

        public float WorldMovingDirectionZ
        {
            get { return -dirZ; }
        }

        /// <summary>
        /// Where the current attack lands.
        /// </summary>
        public float WorldAttackX
        {
            get { return BattleManager != null ? BattleManager.EngineToWorldX(attackX) : 0; }
        }

        public float WorldAttackZ
        {
            get { return BattleManager != null ? BattleManager.EngineToWorldZ(attackZ) : 0; }
        }

        /// <summary>
        /// Whether the warrior is shown on the left of the screen.
        /// </summary>
        public bool IsShowingLeft
        {
            // A left army shows on the right when the view is reversed, and a right army then
            // shows on the left.
            get { return Army.IsLeft != (BattleManager != null && BattleManager.IsRevertShow); }
        }

        private float Width
        {
            get { return Config.gridWidth; }
        }

        private float Height
        {
            get { return Config.gridHeight; }
        }

        private float Range
        {
            // The largest edge-to-edge gap at which PickTarget accepts a target and Walk stops.
            // The same range serves every spell of the warrior.
            get { return Config.attackRange; }
        }

        /// <summary>
        /// Cells between the two warriors' edges; a wall spans every row.
        /// </summary>
        internal float DistanceTo(Warrior other)
        {
            return DistanceTo(other, X, Z, Width, Height);
        }

        private static float DistanceTo(Warrior other, float x, float z, float width, float height)
        {
            // Each axis gap drops half of both sizes and never goes below 0, then the
            // straight-line length is taken. For example, centres 5 apart in X with widths 1 and 2
            // give 3.5, and overlapping rows give 0 in Z. Land passes a size of 0 to measure from
            // a point.
            float dx = Math.Max(0, Math.Abs(x - other.X) - (width + other.Width) / 2);
            float dz = other.IsWall ? 0 : Math.Max(0, Math.Abs(z - other.Z) - (height + other.Height) / 2);
            return (float)Math.Sqrt(dx * dx + dz * dz);
        }

        #endregion

        #region fight

        /// <summary>
        /// Puts the warrior in eBegin and sets up its passive spells, registering each PassiveBuff
        /// effect that has a registerTarget and applying the others to the warrior itself. A wall
        /// skips all of this and stays idle.
        /// </summary>
        internal void Begin()
        {
            if (IsWall)
            {
                return;
            }
            SetState(State.eBegin);
            foreach (Spell spell in spells)
            {
                if (spell.config.triggerType != SpellConfig.TriggerType.TRIGGERTYPE_PassiveBuff)
                {
                    continue;
                }
                foreach (EffectConfig effect in spell.config.Effects)
                {
                    if (effect.registerTarget.HasValue)
                    {
                        Register(effect, spell.config);
                    }
                    else
                    {
                        ApplyEffect(effect, spell.config, this, AttackResult.Hit);
                    }
                }
            }
        }

        internal void End(bool win)
        {
            // Dead warriors and walls keep their state. Any unfinished action is dropped without
            // ending its freeze.
            if (!IsDead && !IsWall)
            {
                currentSpell = null;
                SetState(win ? State.eSuccess : State.eFail);
            }
        }

        /// <summary>
        /// One frame of the fight.
        /// </summary>
        internal void Update(float deltaTime)
        {
            if (IsDead)
            {
                return;
            }
            // Effects run first and a damage tick can kill the warrior, which is why IsDead is
            // checked again. A wall still updates its effects but does nothing else.
            UpdateEffects(deltaTime);
            if (IsDead || IsWall || !BattleManager.IsFighting)
            {
                return;
            }
            // Regeneration runs at most once per frame on unscaled time and keeps the remainder,
            // so a 1.3 s frame ticks once and leaves 0.3.
            tickTime += deltaTime;
            if (tickTime >= TICK_TIME)
            {
                tickTime -= TICK_TIME;
                float regen = GetAbility(AbilityType.HP_PER_SECOND);
                if (regen > 0 && CurrentHp < MaxHp)
                {
                    Heal(this, 0, regen);
                }
                float energy = GetAbility(AbilityType.ENERGY_RESTORE_PER_SEC);
                // A negative regeneration value drains energy instead of adding it.
                if (energy != 0)
                {
                    AddEnergy(this, 0, energy);
                }
            }
            // After BEGIN_TIME the warrior falls through and may act in the same frame.
            if (state == State.eBegin)
            {
                stateTime += deltaTime;
                if (stateTime < BEGIN_TIME)
                {
                    return;
                }
                SetState(State.eStanding);
            }
            // While frozen, a charging attack is broken off on every frame. Nothing below runs, so
            // cooldowns stop as well.
            if (HasFlag(FLAG_FROZEN))
            {
                Interrupt();
                if (state != State.eFrozen)
                {
                    SetState(State.eFrozen);
                }
                return;
            }
            // The first unfrozen frame tells listeners the freeze is over and then carries on
            // acting.
            if (state == State.eFrozen)
            {
                RaiseAddEffect(0, AbilityType.eResumeFromFrozen, 0);
                SetState(State.eStanding);
            }
            // Cooldowns and actions use scaled time, while Walk below gets the unscaled deltaTime.
            float actionTimeDelta = deltaTime * StateTimeScale;
            foreach (Spell spell in spells)
            {
                spell.coolDown -= actionTimeDelta;
            }
            // A running action takes the whole frame, so no new cast and no step happen.
            if (currentSpell != null)
            {
                UpdateAction(actionTimeDelta);
                return;
            }
            // A faint warrior's cooldowns keep running, but it neither casts nor walks.
            if (HasFlag(FLAG_FAINT))
            {
                SetState(State.eStanding);
                return;
            }
            if (!TryCast())
            {
                Walk(deltaTime);
            }
        }

        /// <summary>
        /// A tap on a big spell of a different type, or on a dead warrior, is ignored. Too little
        /// energy is reported at once with code 1. Otherwise the request waits for TryCast; faint,
        /// frozen and banned states are not checked here.
        /// </summary>
        internal void TapSpell(int spellType)
        {
            if (bigSpell == null || bigSpell.Type != spellType || IsDead)
            {
                return;
            }
            if (!bigSpell.HasEnergy)
            {
                if (BigSpellFailed != null)
                {
                    BigSpellFailed(spellType, 1);
                }
                return;
            }
            tapRequested = true;
        }

        private bool TryCast()
        {
            // The big spell ignores its cooldown and needs only enough energy, a tap or the army's
            // auto mode, no ban, and a target in range. Without a target, a tap stays pending.
            if (bigSpell != null && bigSpell.HasEnergy && (tapRequested || Army.AutoSpell) && !bigSpell.IsBanned)
            {
                Warrior spellTarget = PickTarget(bigSpell.config);
                if (spellTarget != null)
                {
                    tapRequested = false;
                    Cast(bigSpell, spellTarget);
                    return true;
                }
            }
            // Skills come before the normal attack, which is the first spell.
            for (int i = 1; i <= spells.Count; i++)
            {
                // The index runs 1, 2, … and wraps to 0 last, so with three spells the order is 1,
                // 2, 0.
                Spell spell = spells[i % spells.Count];
                SpellConfig config = spell.config;
                // Only Normal-trigger spells that are ready and not banned are tried here, and
                // passive and tap spells are left out.
                if (spell == bigSpell || config.triggerType != SpellConfig.TriggerType.Normal || !spell.IsReady || spell.IsBanned)
                {
                    continue;
                }
                Warrior spellTarget = PickTarget(config);
                if (spellTarget == null)
                {
                    continue;
                }
                // The roll applies to every spell but index 0. With triggerPossibility 0.3 the
                // spell casts on 30% of its chances, and a failed roll costs it a full cooldown.
                if (i < spells.Count && config.triggerPossibility > 0 && BattleManager.Random() >= config.triggerPossibility)
                {
                    spell.coolDown = config.coolDownTime;
                    continue;
                }
                Cast(spell, spellTarget);
                return true;
            }
            return false;
        }

        private List<Warrior> Candidates(SpellConfig config)
        {
            // Friendly spells choose among the army's living fighters, and every other spell among
            // the enemy army's AliveWarriors.
            return config.targetGroup == TargetGroup.GROUP_FRIEND ? Army.AliveFighters : Army.Enemy.AliveWarriors;
        }

        /// <summary>
        /// The target within range the spell's priority picks, or null.
        /// </summary>
        private Warrior PickTarget(SpellConfig config)
        {
            // The lowest value wins: nearest by default, farthest through −distance, lowest or
            // highest hp share, or a random draw. Under Hero priority any hero in range beats any
            // non-hero, and within each group the nearest wins. An equal value keeps the earlier
            // candidate.
            Warrior best = null;
            float bestValue = 0;
            bool bestHero = false;
            foreach (Warrior candidate in Candidates(config))
            {
                float distance = DistanceTo(candidate);
                if (distance > Range)
                {
                    continue;
                }
                float value;
                switch (config.targetPriority)
                {
                    case SpellConfig.TargetPriority.Farthest:
                        value = -distance;
                        break;
                    case SpellConfig.TargetPriority.LowestHp:
                        value = candidate.HpRate;
                        break;
                    case SpellConfig.TargetPriority.HighestHp:
                        value = -candidate.HpRate;
                        break;
                    case SpellConfig.TargetPriority.Random:
                        value = BattleManager.Random();
                        break;
                    default:
                        value = distance;
                        break;
                }
                bool hero = config.targetPriority == SpellConfig.TargetPriority.Hero && candidate.IsHero;
                if (best == null || (hero && !bestHero) || (hero == bestHero && value < bestValue))
                {
                    best = candidate;
                    bestValue = value;
                    bestHero = hero;
                }
            }
            return best;
        }

        private void Cast(Spell spell, Warrior spellTarget)
        {
            // Start picks the attack and restarts the spell's cooldown, and the aim point is fixed
            // below.
            currentSpell = spell;
            target = spellTarget;
            spell.Start();
            actionTime = 0;
            released = false;
            bool self = spell.config.targetPosition == SpellConfig.TargetPosition.Self;
            attackX = self ? X : spellTarget.X;
            attackZ = self ? Z : spellTarget.Z;
            // The big spell pays its energy, raises Trigged and has the battle freeze around this
            // warrior. Release, Interrupt or Die end the freeze later.
            if (spell == bigSpell)
            {
                AddEnergy(this, spell.Type, -spell.config.energyCost);
                bigSpell.RaiseTrigged();
                BattleManager.StartFreezing(this);
            }
            SetState(State.eCharging);
            // An attack with doTime 0 releases within this call, and with a total time of 0 it
            // also ends here.
            UpdateAction(0);
        }

        /// <summary>
        /// Release happens once actionTime reaches doTime, and the action ends when it reaches the
        /// larger of doTime and totalTime. Both can happen in one call. With doTime 0.3 and
        /// totalTime 0.8, the attack releases on the frame reaching 0.3 and the warrior stands
        /// again on the frame reaching 0.8.
        /// </summary>
        private void UpdateAction(float deltaTime)
        {
            actionTime += deltaTime;
            if (!released && actionTime >= currentSpell.AttackDoTime)
            {
                released = true;
                Release();
                // The effects Release sets off can kill the caster or clear its spell, leaving
                // nothing to time.
                if (currentSpell == null || IsDead)
                {
                    return;
                }
            }
            if (released && actionTime >= currentSpell.AttackTotalTime)
            {
                currentSpell = null;
                SetState(State.eStanding);
            }
        }

        /// <summary>
        /// Lets the charged attack go: at once for melee, as a flying weapon otherwise.
        /// </summary>
        private void Release()
        {
            Spell spell = currentSpell;
            SetState(State.eAttacking);
            // The big spell's freeze ends at release, before anything lands.
            if (spell == bigSpell)
            {
                BattleManager.EndFreezing(this);
            }
            SpellConfig config = spell.config;
            bool self = config.targetPosition == SpellConfig.TargetPosition.Self;
            // A single-target attack whose target died during charging does nothing, though it
            // still counts as released. A splash spell goes ahead.
            if (!self && target.IsDead && config.SplashRadius <= 0)
            {
                return;
            }
            Bullet bullet = new Bullet(this, target, config);
            // A positive WeaponSpeed sends a weapon that lands later through the battle. A splash
            // weapon flies to the aim point fixed at Cast, and any other follows its target. Self
            // spells always land at once.
            if (config.WeaponSpeed > 0 && !self)
            {
                WeaponAction weapon = config.SplashRadius > 0
                    ? new WeaponAction(this, target, config, X, Z, attackX, attackZ)
                    : new TraceWeaponAction(this, target, config, X, Z);
                weapon.bullet = bullet;
                BattleManager.AddWeapon(weapon);
                RaiseStartAction(weapon);
            }
            else
            {
                RaiseStartAction(new WarAction(this, target, config));
                // Each pass lands on the current bullet target, which Land replaces on each
                // bounce, so the loop ends when the bullet stops bouncing. A self spell lands at
                // the caster every time.
                while (Land(bullet, self ? X : bullet.Target.X, self ? Z : bullet.Target.Z))
                {
                }
            }
        }

        private void RaiseStartAction(WarAction action)
        {
            if (OnStartAction != null)
            {
                OnStartAction(action);
            }
        }

        /// <summary>
        /// The attack arrives at (x, z): it strikes its target, or everyone of the spell's group
        /// within SplashRadius. True when it bounces on: bullet.Target is then the next target.
        /// </summary>
        internal bool Land(Bullet bullet, float x, float z)
        {
            // A splash hits every candidate whose edge lies within SplashRadius of the point, and
            // a single attack hits its target only while that target is alive. A bounce then picks
            // the nearest, or a random, candidate not yet hit within BounceRadius. Each bounce
            // spends one count and multiplies Power by bouncePower, so 1 becomes 0.7 and then 0.49
            // with bouncePower 0.7.
            SpellConfig config = bullet.SpellConfig;
            if (config.SplashRadius > 0)
            {
                foreach (Warrior warrior in Candidates(config))
                {
                    if (DistanceTo(warrior, x, z, 0, 0) <= config.SplashRadius)
                    {
                        Hit(bullet, warrior);
                    }
                }
            }
            else if (!bullet.Target.IsDead)
            {
                Hit(bullet, bullet.Target);
            }
            // A finished battle stops the chain, so a kill that ends the fight takes no further
            // bounces.
            if (bullet.bouncesLeft <= 0 || BattleManager.IsFinished)
            {
                return false;
            }
            Warrior next = null;
            float nextValue = 0;
            foreach (Warrior warrior in Candidates(config))
            {
                float distance = DistanceTo(warrior, x, z, 0, 0);
                // bullet.hit holds every warrior struck, dodges included, so one bullet never
                // strikes the same warrior twice.
                if (bullet.hit.Contains(warrior) || distance > config.BounceRadius)
                {
                    continue;
                }
                float value = config.bounceType == SpellConfig.BounceType.Random ? BattleManager.Random() : distance;
                if (next == null || value < nextValue)
                {
                    next = warrior;
                    nextValue = value;
                }
            }
            if (next == null)
            {
                return false;
            }
            bullet.bouncesLeft--;
            bullet.Power *= config.bouncePower;
            bullet.Target = next;
            return true;
        }

        /// <summary>
        /// One blow of an attack on one warrior: it may be dodged or critical; an enemy takes the
        /// damage, and the spell's effects follow.
        /// </summary>
        private void Hit(Bullet bullet, Warrior warrior)
        {
            bullet.hit.Add(warrior);
            SpellConfig config = bullet.SpellConfig;
            AttackResult result = AttackResult.Hit;
            // Friends struck by a friendly spell never dodge and take no damage, but they still
            // receive its effects.
            bool enemy = warrior.Army != Army;
            if (enemy)
            {
                // The dodge chance is the target's dodge rate less the attacker's hit rate and the
                // spell's extraShoot, for example 0.3 − 0.1 − 0.05 = 0.15. A dodge skips damage,
                // effects and moment triggers.
                float missChance = warrior.Miss - Shoot - config.extraShoot;
                if (missChance > 0 && BattleManager.Random() < missChance)
                {
                    if (warrior.OnMiss != null)
                    {
                        warrior.OnMiss(warrior, bullet);
                    }
                    return;
                }
                // The target's Tenacity lowers the critical chance, and a chance of 0 or less
                // never rolls.
                float criticalChance = Critical - warrior.Tenacity;
                if (criticalChance > 0 && BattleManager.Random() < criticalChance)
                {
                    result = AttackResult.Critical;
                }
                // Mixes ATTACK and AP by the spell's rates and adds extraDamage, all scaled by the
                // bullet's power. At full power, ATTACK 200 × 1.0 + AP 100 × 0.5 + 10 gives 310.
                float attack = (GetAbility(AbilityType.ATTACK) * config.attackRate + GetAbility(AbilityType.AP) * config.apRate + config.extraDamage) * bullet.Power;
                if (attack > 0)
                {
                    DealDamage(warrior, config, attack, result);
                }
            }
            // Effects are applied after the damage, so a blow that kills leaves the dead target
            // out of any effect aimed at it. For enemies, the attacker's Attack and the target's
            // Hurt registrations fire afterwards.
            ApplyEffects(config, warrior, result);
            if (enemy)
            {
                Fire(EffectConfig.RegisterMoment.Attack, warrior);
                warrior.Fire(EffectConfig.RegisterMoment.Hurt, this);
            }
        }

        private void DealDamage(Warrior warrior, SpellConfig config, float attack, AttackResult result)
        {
            bool physical = config.attackType == AttackType.PHYSICAL;
            // Physical armor is lowered flatly by REAL_PHYSICAL. Magic armor is first scaled by 1
            // − APPENETRATE and then lowered by REAL_MAGIC.
            float armor = physical
                ? warrior.GetAbility(AbilityType.PHYSICAL_ARMOR) - GetAbility(AbilityType.REAL_PHYSICAL)
                : warrior.GetAbility(AbilityType.MAGIC_ARMOR) * (1 - GetAbility(AbilityType.APPENETRATE)) - GetAbility(AbilityType.REAL_MAGIC);
            // Armor counts as 0 when negative. With attack 300 and armor 100 the damage is 90000 /
            // 400 = 225, and with no armor it equals the attack.
            float damage = attack * attack / (attack + Math.Max(0, armor));
            if (result == AttackResult.Critical)
            {
                damage *= CRITICAL_DAMAGE + GetAbility(AbilityType.VIOLENCE);
            }
            // This flat cut comes after the critical multiplier and is DAMAGE_FREE plus the
            // target's absorption of this kind of damage.
            damage -= warrior.GetAbility(AbilityType.DAMAGE_FREE)
                + warrior.GetAbility(physical ? AbilityType.PHYSICALHURTABSORPTION : AbilityType.MAGICHURTABSORPTION);
            // A hurtRate of 0 or less leaves the damage unchanged.
            if (warrior.Config.hurtRate > 0)
            {
                damage *= warrior.Config.hurtRate;
            }
            // Every blow deals at least 1, whatever armor and absorption add up to.
            damage = Math.Max(1, damage);
            DamageType damageType = result == AttackResult.Critical ? DamageType.eCritical : (physical ? DamageType.PhysicsHurt : DamageType.NORMAL);
            warrior.TakeDamage(this, config.type, damage, damageType);
            // Lifesteal heals the attacker by a share of the final damage, for example 225 × 0.1 =
            // 22.5, and Heal then scales it by the attacker's HEALED.
            float vamp = GetAbility(AbilityType.VAMP);
            if (vamp > 0 && !IsDead)
            {
                Heal(this, config.type, damage * vamp);
            }
            // Energy drain only hits a target that is still alive, and AddEnergy keeps its energy
            // at 0 or above.
            float energyReduce = GetAbility(AbilityType.ENERGY_REDUCE);
            if (energyReduce > 0 && !warrior.IsDead)
            {
                warrior.AddEnergy(this, config.type, -energyReduce);
            }
            // An attack strong enough breaks the target's charging spell.
            if (!warrior.IsDead && warrior.currentSpell != null && !warrior.released
                && config.interruptPower > warrior.currentSpell.config.steelArmorPower)
            {
                // Interrupting needs interruptPower strictly above the steelArmorPower of the
                // spell being charged. The attacker's army counts each success.
                warrior.Interrupt();
                Army.SpellInterruptCount++;
            }
        }

        /// <summary>
        /// Hp is not clamped before the events, so listeners see the full damage; Die then sets hp
        /// to 0. A warrior that is already dead ignores the call.
        /// </summary>
        internal void TakeDamage(Warrior source, int spellType, float damage, DamageType damageType)
        {
            if (IsDead)
            {
                return;
            }
            CurrentHp -= damage;
            if (OnDetailedDeltaHp != null)
            {
                OnDetailedDeltaHp(source, spellType, -damage, damageType);
            }
            if (OnDeltaHp != null)
            {
                OnDeltaHp(source, spellType, -damage, damageType);
            }
            if (CurrentHp <= 0)
            {
                Die(source);
            }
        }

        /// <summary>
        /// The amount grows by the receiver's HEALED share and is cut to the missing hp. For
        /// example, 100 with HEALED 0.2 and 80 missing heals 80. A full or dead warrior reports
        /// nothing.
        /// </summary>
        internal void Heal(Warrior source, int spellType, float amount)
        {
            if (IsDead)
            {
                return;
            }
            amount = Math.Min(amount * (1 + GetAbility(AbilityType.HEALED)), MaxHp - CurrentHp);
            if (amount <= 0)
            {
                return;
            }
            CurrentHp += amount;
            if (OnDetailedDeltaHp != null)
            {
                OnDetailedDeltaHp(source, spellType, amount, DamageType.NORMAL);
            }
            if (OnDeltaHp != null)
            {
                OnDeltaHp(source, spellType, amount, DamageType.NORMAL);
            }
        }

        /// <summary>
        /// Energy never goes below 0 and, when the config gives a positive maxEnergy, never above
        /// it. With energy 90, maximum 100 and +30, energy becomes 100 and the event reports +10.
        /// </summary>
        internal void AddEnergy(Warrior source, int spellType, float delta)
        {
            float energy = Math.Max(0, Energy + delta);
            if (Config.maxEnergy > 0)
            {
                energy = Math.Min(energy, Config.maxEnergy);
            }
            delta = energy - Energy;
            if (delta == 0)
            {
                return;
            }
            Energy = energy;
            if (OnDeltaEnergy != null)
            {
                OnDeltaEnergy(source, spellType, delta);
            }
        }

        /// <summary>
        /// Only an attack not yet released can be broken off, and the big spell's freeze ends with
        /// it. The cooldown and the big spell's energy stay spent, since Start and Cast already
        /// took them.
        /// </summary>
        private void Interrupt()
        {
            if (currentSpell == null || released)
            {
                return;
            }
            int spellType = currentSpell.Type;
            if (currentSpell == bigSpell)
            {
                BattleManager.EndFreezing(this);
            }
            currentSpell = null;
            SetState(State.eStanding);
            if (SpellInterrupted != null)
            {
                SpellInterrupted(spellType);
            }
        }

        /// <summary>
        /// Ends the freeze when the big spell was current and tells the army. A living killer other
        /// than the dead warrior then gains its KILL_TO_HEAL hp and ENERGY_RESTORE_PER_KILL energy,
        /// and its Kill registrations fire.
        /// </summary>
        private void Die(Warrior killer)
        {
            CurrentHp = 0;
            if (currentSpell == bigSpell && currentSpell != null)
            {
                BattleManager.EndFreezing(this);
            }
            currentSpell = null;
            SetState(State.eDead);
            Army.OnWarriorDead(this);
            if (killer != null && killer != this && !killer.IsDead)
            {
                float heal = killer.GetAbility(AbilityType.KILL_TO_HEAL);
                if (heal > 0)
                {
                    killer.Heal(killer, 0, heal);
                }
                float energy = killer.GetAbility(AbilityType.ENERGY_RESTORE_PER_KILL);
                if (energy > 0)
                {
                    killer.AddEnergy(killer, 0, energy);
                }
                killer.Fire(EffectConfig.RegisterMoment.Kill, this);
            }
        }

        /// <summary>
        /// Takes the nearest living enemy by edge gap, waits when none is left and stands once in
        /// range. Otherwise it steps toward that enemy's centre, at most moveSpeed × deltaTime and
        /// no more than the gap less Range. A gap of 5, range 1, speed 2 and a 0.5 s frame give a
        /// step of 1.
        /// </summary>
        private void Walk(float deltaTime)
        {
            Warrior nearest = null;
            float nearestDistance = 0;
            foreach (Warrior enemy in Army.Enemy.AliveWarriors)
            {
                float distance = DistanceTo(enemy);
                if (nearest == null || distance < nearestDistance)
                {
                    nearest = enemy;
                    nearestDistance = distance;
                }
            }
            target = nearest;
            if (nearest == null)
            {
                SetState(State.eWaiting);
                return;
            }
            if (nearestDistance <= Range)
            {
                SetState(State.eStanding);
                return;
            }
            float dx = nearest.X - X;
            // A wall spans every row, so the warrior walks straight along X toward it.
            float dz = nearest.IsWall ? 0 : nearest.Z - Z;
            float length = (float)Math.Sqrt(dx * dx + dz * dz);
            // Centres at the same point give no direction, and the warrior stands instead of
            // dividing by zero.
            if (length <= 0)
            {
                SetState(State.eStanding);
                return;
            }
            dirX = dx / length;
            dirZ = dz / length;
            float step = Math.Min(Config.moveSpeed * deltaTime, nearestDistance - Range);
            X += dirX * step;
            Z += dirZ * step;
            SetState(State.eWalking);
        }

        #endregion

        #region effects

        private void ApplyEffects(SpellConfig spell, Warrior warrior, AttackResult result)
        {
            // Effects with a registerTarget are registered on the spell's behalf instead of being
            // applied to the warrior struck.
            foreach (EffectConfig effect in spell.Effects)
            {
                if (effect.registerTarget.HasValue)
                {
                    Register(effect, spell);
                }
                else
                {
                    ApplyEffect(effect, spell, warrior, result);
                }
            }
        }

        /// <summary>
        /// Puts the effect on the warriors of its registerTarget, to be applied at its moment; a
        /// Start effect is applied at once.
        /// </summary>
        private void Register(EffectConfig effect, SpellConfig spell)
        {
            // A Start effect is applied to the caster at once. Other effects go to the
            // registerTarget holders: the army's living fighters, the enemy's living fighters, or
            // the caster itself. Warriors that join those lists later get nothing.
            if (effect.registerMoment == EffectConfig.RegisterMoment.Start)
            {
                ApplyEffect(effect, spell, this, AttackResult.Hit);
                return;
            }
            List<Warrior> holders;
            switch (effect.registerTarget.Value)
            {
                case EffectConfig.RegisterTarget.Friends:
                    holders = Army.AliveFighters;
                    break;
                case EffectConfig.RegisterTarget.Enemies:
                    holders = Army.Enemy.AliveFighters;
                    break;
                default:
                    holders = new List<Warrior> { this };
                    break;
            }
            foreach (Warrior holder in holders)
            {
                // The check by effect and source stops repeated casts from stacking the same
                // registration.
                if (!holder.registrations.Exists(e => e.effect == effect && e.source == this))
                {
                    holder.registrations.Add(new Registration { effect = effect, spell = spell, source = this });
                }
            }
        }

        /// <summary>
        /// Set while Fire runs, so a moment that this warrior's fired effects set off on itself is
        /// skipped.
        /// </summary>
        private bool firing;

        /// <summary>
        /// Applies the effects waiting for this moment; other is the warrior struck, the attacker
        /// or the one killed. Effects set off this way set off no further ones.
        /// </summary>
        private void Fire(EffectConfig.RegisterMoment moment, Warrior other)
        {
            if (firing || registrations.Count == 0)
            {
                return;
            }
            firing = true;
            // Walks a copy, so registrations added while effects fire do not change the loop. Each
            // effect is applied by its source with other as the warrior hit.
            foreach (Registration registration in registrations.ToArray())
            {
                if (registration.effect.registerMoment == moment)
                {
                    registration.source.ApplyEffect(registration.effect, registration.spell, other, AttackResult.Hit);
                }
            }
            firing = false;
        }

        private void ApplyEffect(EffectConfig effect, SpellConfig spell, Warrior warrior, AttackResult result)
        {
            List<Warrior> recipients;
            // Decides who receives the effect: the caster, all living enemy or friendly fighters,
            // or the given warrior. Dead recipients and recipients that fail the effect's
            // conditions are skipped.
            switch (effect.targetSelector)
            {
                case EffectConfig.TargetSelector.Source:
                    recipients = new List<Warrior> { this };
                    break;
                case EffectConfig.TargetSelector.AllEnemies:
                    recipients = Army.Enemy.AliveFighters;
                    break;
                case EffectConfig.TargetSelector.AllFriends:
                    recipients = Army.AliveFighters;
                    break;
                default:
                    recipients = new List<Warrior> { warrior };
                    break;
            }
            foreach (Warrior recipient in recipients)
            {
                if (recipient.IsDead || (effect.conditions != null && !effect.conditions.Check(new ConditionArgs(this, recipient, spell, result))))
                {
                    continue;
                }
                switch (effect.modifier)
                {
                    case EffectConfig.Modifier.Damage:
                        // The amount is extra0 plus extra1 times the caster's ATTACK or AP, chosen
                        // by the spell's attack type. Armor, dodge and the minimum of 1 do not
                        // apply.
                        float damage = (float)(effect.extra0 + effect.extra1 * GetAbility(spell.attackType == AttackType.PHYSICAL ? AbilityType.ATTACK : AbilityType.AP));
                        if (damage > 0)
                        {
                            recipient.TakeDamage(this, spell.type, damage, DamageType.NORMAL);
                        }
                        break;
                    case EffectConfig.Modifier.Heal:
                        // The amount is extra0 plus extra1 times the caster's AP, raised by the
                        // caster's HEAL share, and the recipient's Heal then adds its HEALED
                        // share.
                        float heal = (float)(effect.extra0 + effect.extra1 * GetAbility(AbilityType.AP)) * (1 + GetAbility(AbilityType.HEAL));
                        recipient.Heal(this, spell.type, heal);
                        break;
                    case EffectConfig.Modifier.Ability:
                        // extra0 gives the attribute, extra1 the value and extra2 the duration,
                        // where 0 or less lasts the whole fight.
                        recipient.AddBuff((AbilityType)(int)effect.extra0, (float)effect.extra1, (float)effect.extra2, spell, this);
                        break;
                    case EffectConfig.Modifier.Flag:
                        // Sets flag extra0 and every entry of flags for extra1 seconds.
                        recipient.AddFlag((int)effect.extra0, (float)effect.extra1, spell);
                        foreach (int flag in effect.flags)
                        {
                            recipient.AddFlag(flag, (float)effect.extra1, spell);
                        }
                        break;
                    case EffectConfig.Modifier.Energy:
                        recipient.AddEnergy(this, spell.type, (float)effect.extra0);
                        break;
                    case EffectConfig.Modifier.Dispel:
                        // extra0 of 0 removes bad effects and any other value removes good ones.
                        recipient.Dispel(effect.extra0 == 0);
                        break;
                }
            }
        }

        private void RaiseAddEffect(int spellType, AbilityType type, float value)
        {
            if (OnAddEffect != null)
            {
                OnAddEffect(spellType, type, value);
            }
        }

        /// <summary>
        /// An effect on an attribute for duration seconds; 0 or less lasts the whole fight.
        /// </summary>
        private void AddBuff(AbilityType type, float value, float duration, SpellConfig spell, Warrior source)
        {
            // Buffs of type Invalid are dropped without an event.
            if (type == AbilityType.Invalid)
            {
                return;
            }
            float maxHp = MaxHp;
            buffs.Add(new Buff { type = type, value = value, timeLeft = duration, permanent = duration <= 0, spell = spell, source = source });
            // When a buff raises the maximum, current hp grows in proportion, so 600 of 1000
            // becomes 720 when the maximum goes to 1200. The line after it caps hp at a lowered
            // maximum.
            if (MaxHp > maxHp && maxHp > 0)
            {
                // A larger maximum keeps the share of hp the warrior had.
                CurrentHp *= MaxHp / maxHp;
            }
            CurrentHp = Math.Min(CurrentHp, MaxHp);
            RaiseAddEffect(spell.type, type, value);
        }

        /// <summary>
        /// A flag that is already on keeps one entry, becomes permanent if any call is, and takes
        /// the longer time, with no new event. A new faint or freeze interrupts a charging attack
        /// at once.
        /// </summary>
        private void AddFlag(int flag, float duration, SpellConfig spell)
        {
            FlagTime time;
            if (flags.TryGetValue(flag, out time))
            {
                time.permanent |= duration <= 0;
                time.timeLeft = Math.Max(time.timeLeft, duration);
                return;
            }
            flags[flag] = new FlagTime { timeLeft = duration, permanent = duration <= 0, spell = spell };
            if (flag == FLAG_FAINT || flag == FLAG_FROZEN)
            {
                Interrupt();
            }
            if (OnFlagOn != null)
            {
                OnFlagOn(flag);
            }
        }

        private void RemoveFlag(int flag)
        {
            flags.Remove(flag);
            if (OnFlagOff != null)
            {
                OnFlagOff(flag);
            }
        }

        private void RemoveBuff(Buff buff)
        {
            buffs.Remove(buff);
            // Hp is capped at the new maximum, but unlike AddBuff it is not scaled down.
            CurrentHp = Math.Min(CurrentHp, MaxHp);
            if (OnRemoveEffect != null)
            {
                OnRemoveEffect(buff.type);
            }
        }

        /// <summary>
        /// Removes the dispellable effects and flags that are bad (or good).
        /// </summary>
        private void Dispel(bool bad)
        {
            // Walks copies of buffs and flags, so removing entries does not disturb the loops.
            foreach (Buff buff in buffs.ToArray())
            {
                if (buff.spell.canBeDispeled && buff.spell.isBad == bad)
                {
                    RemoveBuff(buff);
                }
            }
            foreach (KeyValuePair<int, FlagTime> flag in new List<KeyValuePair<int, FlagTime>>(flags))
            {
                if (flag.Value.spell.canBeDispeled && flag.Value.spell.isBad == bad)
                {
                    RemoveFlag(flag.Key);
                }
            }
        }

        /// <summary>
        /// Buffs and flags count down in unscaled time, so a frozen warrior's effects still expire.
        /// Damage buffs tick once per second of their own, and eDamageHpByBlood takes a share of
        /// current hp, so 0.05 of 800 deals 40. The loop stops when a tick kills the warrior.
        /// </summary>
        private void UpdateEffects(float deltaTime)
        {
            foreach (Buff buff in buffs.ToArray())
            {
                if (IsDead)
                {
                    return;
                }
                buff.tickTime += deltaTime;
                if (buff.tickTime >= TICK_TIME)
                {
                    buff.tickTime -= TICK_TIME;
                    switch (buff.type)
                    {
                        case AbilityType.eDamageHp:
                        case AbilityType.eDamageHp2:
                        case AbilityType.eDamageHp3:
                        case AbilityType.eDamageHp4:
                        case AbilityType.eDamageHp5:
                            TakeDamage(buff.source, buff.spell.type, buff.value, DamageType.NORMAL);
                            break;
                        case AbilityType.eDamageHpByBlood:
                            TakeDamage(buff.source, buff.spell.type, CurrentHp * buff.value, DamageType.NORMAL);
                            break;
                    }
                }
                buff.timeLeft -= deltaTime;
                // Permanent buffs keep counting down but are removed only by Dispel.
                if (!buff.permanent && buff.timeLeft <= 0)
                {
                    RemoveBuff(buff);
                }
            }
            // Flags expire here, and an expiring faint or freeze lets the warrior act again on the
            // next frame.
            foreach (KeyValuePair<int, FlagTime> flag in new List<KeyValuePair<int, FlagTime>>(flags))
            {
                flag.Value.timeLeft -= deltaTime;
                if (!flag.Value.permanent && flag.Value.timeLeft <= 0)
                {
                    RemoveFlag(flag.Key);
                }
            }
        }

        #endregion
    }

    /// <summary>
    /// A hero or monster: a warrior whose big spell the player can cast by tapping it.
    /// </summary>
    public class Hero : Warrior
    {
        internal Hero(Army army, HeroInfo info, int id, float x, float z)
            : base(army, info, id, x, z)
        {
        }

        /// <summary>
        /// Asks for the big spell; the request goes through the battle's manipulations so that a
        /// replay casts it at the same frame.
        /// </summary>
        public void PostTapSpell(int spellType)
        {
            // A warrior standing alone has no battle, and the call then does nothing.
            if (BattleManager != null)
            {
                BattleManager.PostManipulation(new TapSpellManipulation(Id, spellType));
            }
        }
    }
}
