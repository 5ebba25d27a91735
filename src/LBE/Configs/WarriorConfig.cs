using System.Collections.Generic;

namespace LBE.Configs
{
    /// <summary>
    /// A warrior type at one upgrade (soldiers: at one level). Its hp, attack, magic attack and
    /// armors are factor0 plus a growth times the warrior's level; the growth is the star's entry
    /// of the grow arrays where starConfSupport is set, else factor1. abilities holds the other
    /// base attributes. spellsInfo is [normal attack, its level, passive skill ids...].
    /// </summary>
    public class WarriorConfig
    {
        public int type;
        public WarriorCategory category;
        public int upgrade;
        public int gridWidth = 1;
        public int gridHeight = 1;
        public float moveSpeed;
        /// <summary>
        /// How far (in cells, edge to edge) the warrior hits from.
        /// </summary>
        public float attackRange;
        /// <summary>
        /// Damage taken is multiplied by this; 0 counts as 1.
        /// </summary>
        public float hurtRate;
        public float hpFactor0;
        public float hpFactor1;
        public float attackFactor0;
        public float attackFactor1;
        public float apFactor0;
        public float apFactor1;
        public float physicalArmorFactor0;
        public float physicalArmorFactor1;
        public float magicArmorFactor0;
        public float magicArmorFactor1;
        public bool starConfSupport;
        public int maxStar;
        public float[] hpGrow = new float[0];
        public float[] attackGrow = new float[0];
        public float[] apGrow = new float[0];
        public float[] physicalArmorGrow = new float[0];
        public float[] magicArmorGrow = new float[0];
        public int masterType;
        public int maxEnergy;
        public Ability[] abilities = new Ability[0];
        public int[] spellsInfo = new int[0];
        public int[] allSpellIds = new int[0];
        public int[] indexSkill = new int[0];
        public Dictionary<int, int> skillIndexMap = new Dictionary<int, int>();
        public Dictionary<int, int> compositeIndexMap = new Dictionary<int, int>();
        public Dictionary<int, HeroArtifactConfig> heroArtifactMap = new Dictionary<int, HeroArtifactConfig>();
        public int[] teamIds = new int[0];
    }
}
