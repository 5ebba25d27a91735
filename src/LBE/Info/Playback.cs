/*
 * Holds what a fight needs to be replayed: both armies as rows, and the manipulations in the order
 * they were posted. At battle start the internal constructor snapshots two ArmyInfo objects
 * through ToData, and Record adds manipulations as the fight runs. GetManipulationsData encodes
 * them into rows of frame, kind and arguments. Decode loads received data, decoding the
 * manipulations at once but keeping army rows raw until CreateLeftArmy or CreateRightArmy reads
 * them with the stored Version.
 */
using System.Collections.Generic;

namespace LBE.Data
{
    public enum BattleMode
    {
        Default = 0,
    }

    /// <summary>
    /// Everything needed to fight a battle again with the same outcome: both armies as they
    /// entered, the random seed and every manipulation posted during the fight with its frame.
    /// </summary>
    public class Playback
    {
        /// <summary>
        /// The layout version of the army and manipulation rows this engine writes.
        /// </summary>
        public const int VERSION = 1;

        /// <summary>
        /// Empty arrays let a Playback made with the parameterless constructor still yield empty
        /// armies, since Initiate turns empty data into an empty army.
        /// </summary>
        private int[][] leftArmyData = new int[0][];
        private int[][] rightArmyData = new int[0][];
        private List<Manipulation> manipulations = new List<Manipulation>();

        public int Version { get; private set; }
        public int ConfigVersion { get; private set; }
        public int RandomSeed { get; private set; }
        public BattleMode Mode { get; private set; }

        public Playback()
        {
            Version = VERSION;
        }

        internal Playback(int configVersion, int randomSeed, BattleMode mode, ArmyInfo left, ArmyInfo right)
        {
            Version = VERSION;
            ConfigVersion = configVersion;
            RandomSeed = randomSeed;
            Mode = mode;
            leftArmyData = left.ToData();
            rightArmyData = right.ToData();
        }

        public void Decode(int version, int configVersion, int randomSeed, BattleMode mode, int[][] leftArmy, int[][] rightArmy, int[][] manipulationsData)
        {
            Version = version;
            ConfigVersion = configVersion;
            RandomSeed = randomSeed;
            Mode = mode;
            leftArmyData = leftArmy;
            rightArmyData = rightArmy;
            // Decode replaces earlier state rather than adding to it; without the clear,
            // manipulations from a previous decode would be replayed too.
            manipulations.Clear();
            foreach (int[] row in manipulationsData)
            {
                // A kind other than retreat (1) or auto spell (2) decodes as a tap.
                manipulations.Add(Manipulation.Decode(row));
            }
        }

        public int[][] GetLeftArmyData()
        {
            return leftArmyData;
        }

        public int[][] GetRightArmyData()
        {
            return rightArmyData;
        }

        public int[][] GetManipulationsData()
        {
            int[][] data = new int[manipulations.Count][];
            for (int i = 0; i < data.Length; i++)
            {
                data[i] = manipulations[i].Encode();
            }
            return data;
        }

        /// <summary>
        /// Each call builds a fresh ArmyInfo from the stored rows.
        /// </summary>
        internal ArmyInfo CreateLeftArmy()
        {
            return CreateArmy(leftArmyData);
        }

        internal ArmyInfo CreateRightArmy()
        {
            return CreateArmy(rightArmyData);
        }

        private ArmyInfo CreateArmy(int[][] data)
        {
            ArmyInfo army = new ArmyInfo();
            army.Initiate(data, Version);
            return army;
        }

        /// <summary>
        /// This is the live list, so changes made through it show up in GetManipulationsData.
        /// </summary>
        internal List<Manipulation> Manipulations
        {
            get { return manipulations; }
        }

        internal void Record(Manipulation manipulation)
        {
            manipulations.Add(manipulation);
        }
    }
}
