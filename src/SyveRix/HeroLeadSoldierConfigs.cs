/*
 * Maps each hero type to the soldiers it leads at every upgrade tier, and places those soldiers
 * around the hero on the battle grid. Relations are filled through Initiate or Add. Lookups return
 * null when the hero type is unknown or the upgrade lies past its tier array. The WarriorInfo
 * overload of LeadSoldiers creates positioned soldier instances through Item.Create, while the int
 * overload only fetches their configs.
 */
using System;
using System.Collections.Generic;
using LBE.Data;
using LBE.Configs;

namespace SyveRix
{
    public class HeroLeadSoldierConfigs
    {
        /// <summary>
        /// One led soldier: its type and a slot index from 0 to 11 around the hero.
        /// </summary>
        public class Item
        {
            public int soldierType;
            public int position;

            public Item(int soldierType, int position)
            {
                this.soldierType = soldierType;
                this.position = position;
            }

            public WarriorInfo Create(WarriorInfo hero, int soldierLevel, bool isLeft)
            {
                float offset = 0.25f;
                // For the right side, the hero's grid coordinate is mirrored before the slot
                // offsets are applied.
                float left = hero.leftGrid;
                if (!isLeft)
                {
                    left = LBE.Data.WarriorInfo.FromRightToLeft(left, hero.WidthGrid);
                }
                // Three columns and three rows, inset by offset from the hero's rectangle. x1 to
                // x3 run from left toward left - WidthGrid.
                float x1 = left - offset;
                float x2 = left - 0.5f * hero.WidthGrid;
                float x3 = left - hero.WidthGrid + offset;
                float y1 = hero.topGrid + offset;
                float y2 = hero.topGrid + hero.HeightGrid * 0.5f;
                float y3 = hero.topGrid + hero.HeightGrid - offset;

                float x = 0;
                float y = 0;
                // Each slot adds its own offset to one column and one row. For left 4, WidthGrid
                // 2, topGrid 1 and HeightGrid 2, slot 4 gives x = 3 + 0.5 = 3.5 and y = 2.75. A
                // slot outside 0 to 11 leaves the soldier at (0, 0).
                switch (position)
                {
                    case 0:
                        x = x3 + offset;
                        y = y1 - offset;
                        break;
                    case 1:
                        x = x3 + offset;
                        y = y2 - 2 * offset;
                        break;
                    case 2:
                        x = x3 + offset;
                        y = y3 - 3 * offset;
                        break;
                    case 3:
                        x = x3 + 3 * offset;
                        y = y3 - 0;
                        break;
                    case 4:
                        x = x2 + 2 * offset;
                        y = y3 - 0;
                        break;
                    case 5:
                        x = x1 + offset;
                        y = y3 - 0;
                        break;
                    case 6:
                        x = x1 + 3 * offset;
                        y = y1 - offset;
                        break;
                    case 7:
                        x = x1 + 3 * offset;
                        y = y2 - 2 * offset;
                        break;
                    case 8:
                        x = x1 + 3 * offset;
                        y = y3 - 3 * offset;
                        break;
                    case 9:
                        x = x1 + 0;
                        y = y1 - 3 * offset;
                        break;
                    case 10:
                        x = x2 + 2 * offset;
                        y = y1 - 3 * offset;
                        break;
                    case 11:
                        x = x3 + 3 * offset;
                        y = y1 - 3 * offset;
                        break;
                }
                return LBE.Data.WarriorInfo.Create(soldierType, soldierLevel, 0, 0, 0, x, y);
            }
        }

        private HeroLeadSoldierConfigs()
        {
        }
        public static readonly HeroLeadSoldierConfigs Instance = new HeroLeadSoldierConfigs();
        /// <summary>
        /// For each hero type, an array indexed by upgrade tier, each element holding that tier's
        /// soldier items.
        /// </summary>
        private Dictionary<int, Item[][]> relations = new Dictionary<int, Item[][]>();

        public void Initiate(Dictionary<int, Item[][]> relations)
        {
            // Replaces the whole map with the given dictionary, discarding earlier Add calls.
            this.relations = relations;
        }

        public void Add(int heroType, Item[][] items)
        {
            // Overwrites any earlier entry for the hero type.
            relations[heroType] = items;
        }

        public Item[] GetItems(int heroType, int upgrade)
        {
            if (relations.ContainsKey(heroType))
            {
                var items = relations[heroType];
                // An upgrade at or past the tier count yields null.
                return upgrade < items.Length ? items[upgrade] : null;
            }
            else
            {
                return null;
            }
        }

        public WarriorConfig[] LeadSoldiers(int heroType, int upgrade, int soldierLevel)
        {
            WarriorConfig[] soldiersInfo = null;
            if (relations.ContainsKey(heroType))
            {
                var items = relations[heroType];
                if (upgrade < items.Length)
                {
                    var soldiers = items[upgrade];
                    soldiersInfo = new WarriorConfig[soldiers.Length];
                    for (int i = 0; i < soldiers.Length; ++i)
                    {
                        // Each soldier's config is fetched at the shared soldierLevel.
                        soldiersInfo[i] = ConfigsManager.Instance.GetWarriorConfig(soldiers[i].soldierType, soldierLevel);
                    }
                }
            }
            return soldiersInfo;
        }

        public WarriorInfo[] LeadSoldiers(WarriorInfo hero, int soldierLevel, bool isLeft)
        {
            WarriorInfo[] soldiersInfo = null;
            int heroType = hero.Type;
            if (relations.ContainsKey(heroType))
            {
                // The upgrade tier comes from the hero's config. The result is null when no
                // soldiers are configured, which callers such as AddHeroGroup check for.
                int upgrade = hero.config.upgrade;
                var items = relations[heroType];
                if (upgrade < items.Length)
                {
                    var soldiers = items[upgrade];
                    soldiersInfo = new WarriorInfo[soldiers.Length];
                    for (int i = 0; i < soldiers.Length; ++i)
                    {
                        soldiersInfo[i] = soldiers[i].Create(hero, soldierLevel, isLeft);
                    }
                }
            }
            return soldiersInfo;
        }
    }
}
