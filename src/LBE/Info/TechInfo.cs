using System.Collections.Generic;

namespace LBE.Data
{
    /// <summary>
    /// Where a tech bonus comes from. City bonuses (buildings) and Warrior bonuses (runes) are the
    /// player's own; Enemy bonuses strengthen a computer-held army (level revisions). Every item
    /// applies to the army whose segments hold it.
    /// </summary>
    public enum TechTarget
    {
        City = 0,
        Warrior = 1,
        Enemy = 2,
    }

    /// <summary>
    /// One bonus. abilityType is an AbilityType value, except for Warrior items, where it is a
    /// rune gid (27000000 and up) and value is the rune's quality.
    /// </summary>
    public class TechItem
    {
        public TechTarget target;
        public int abilityType;
        public float value;

        public TechItem(TechTarget target, AbilityType abilityType, float value)
            : this(target, (int)abilityType, value)
        {
        }

        public TechItem(TechTarget target, int abilityType, float value)
        {
            this.target = target;
            this.abilityType = abilityType;
            this.value = value;
        }
    }

    /// <summary>
    /// The bonuses of one source, one item per target and type: Delta adds to an item, Set
    /// replaces it.
    /// </summary>
    public class TechInfo
    {
        private List<TechItem> items = new List<TechItem>();

        public void Delta(TechTarget target, AbilityType abilityType, float value)
        {
            Delta(new TechItem(target, abilityType, value));
        }

        public void Delta(TechItem item)
        {
            TechItem old = Find(item.target, item.abilityType);
            if (old != null)
            {
                old.value += item.value;
            }
            else
            {
                items.Add(new TechItem(item.target, item.abilityType, item.value));
            }
        }

        public void Set(TechTarget target, int abilityType, float value)
        {
            TechItem old = Find(target, abilityType);
            if (old != null)
            {
                old.value = value;
            }
            else
            {
                items.Add(new TechItem(target, abilityType, value));
            }
        }

        public List<TechItem> GetItems()
        {
            return items;
        }

        private TechItem Find(TechTarget target, int abilityType)
        {
            return items.Find(e => e.target == target && e.abilityType == abilityType);
        }
    }

    public class TechSegment
    {
        public TechInfo techInfo;

        public TechSegment(TechInfo techInfo)
        {
            this.techInfo = techInfo;
        }
    }
}
