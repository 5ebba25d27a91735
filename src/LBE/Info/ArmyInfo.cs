using System.Collections.Generic;

namespace LBE.Data
{
    /// <summary>
    /// One side of a battle before it starts: its warriors, the tech bonuses that apply to them
    /// and, for the player's side, the constraints the fight is checked against. As rows (the form
    /// a playback keeps) an army is its warriors one after another (see WarriorInfo.Create), then
    /// for each tech segment a row [-1] followed by a row [-2, target, ability, value times 10000]
    /// per bonus.
    /// </summary>
    public class ArmyInfo
    {
        private const int SEGMENT_MARK = -1;
        private const int ITEM_MARK = -2;

        private List<WarriorInfo> warriors = new List<WarriorInfo>();
        private List<HeroInfo> heroes = new List<HeroInfo>();

        public TechSegment[] TechSegments;
        /// <summary>
        /// Extra values for the power rank; ExtraData[0] is the power of the city's buildings.
        /// </summary>
        public int[] ExtraData;
        public BattleConstrains ConstrainChecker;

        public ArmyInfo()
        {
        }

        public ArmyInfo(TechSegment[] techSegments)
        {
            TechSegments = techSegments;
        }

        public List<WarriorInfo> AllWarriors
        {
            get { return warriors; }
        }

        public void AddWarrior(WarriorInfo warrior)
        {
            warriors.Add(warrior);
            if (warrior is HeroInfo)
            {
                heroes.Add((HeroInfo)warrior);
            }
        }

        public int GetHeroCount()
        {
            return heroes.Count;
        }

        public HeroInfo GetHero(int index)
        {
            return heroes[index];
        }

        /// <summary>
        /// Replaces the warriors and tech with those in data. An empty data gives an empty army.
        /// </summary>
        public void Initiate(int[][] data, int version)
        {
            warriors.Clear();
            heroes.Clear();
            List<TechSegment> segments = new List<TechSegment>();
            int offset = 0;
            while (offset < data.Length)
            {
                int[] row = data[offset];
                if (row.Length > 0 && row[0] == SEGMENT_MARK)
                {
                    segments.Add(new TechSegment(new TechInfo()));
                    offset++;
                }
                else if (row.Length > 0 && row[0] == ITEM_MARK)
                {
                    segments[segments.Count - 1].techInfo.Delta(new TechItem((TechTarget)row[1], row[2], row[3] / 10000f));
                    offset++;
                }
                else
                {
                    AddWarrior(WarriorInfo.Create(data, ref offset, version));
                }
            }
            TechSegments = segments.Count > 0 ? segments.ToArray() : null;
        }

        public int[][] ToData()
        {
            List<int[]> data = new List<int[]>();
            foreach (WarriorInfo warrior in warriors)
            {
                warrior.Write(data);
            }
            if (TechSegments != null)
            {
                foreach (TechSegment segment in TechSegments)
                {
                    data.Add(new int[] { SEGMENT_MARK });
                    if (segment.techInfo == null)
                    {
                        continue;
                    }
                    foreach (TechItem item in segment.techInfo.GetItems())
                    {
                        data.Add(new int[] { ITEM_MARK, (int)item.target, item.abilityType, (int)System.Math.Round(item.value * 10000) });
                    }
                }
            }
            return data.ToArray();
        }
    }
}
