using LBE.Data;

namespace LBE.Utils
{
    /// <summary>
    /// Builds warriors outside a fight, to read their attributes with their army's tech applied.
    /// </summary>
    public static class ArmyHelper
    {
        public static Warrior CreateSingle(WarriorInfo info, ArmyInfo armyInfo)
        {
            Army army = new Army(null, armyInfo, true, 0);
            return army.AddWarrior(info, 1, 0, 0);
        }

        public static Warrior[] CreateAll(ArmyInfo armyInfo)
        {
            Army army = new Army(null, armyInfo, true, 0);
            Warrior[] warriors = new Warrior[armyInfo.AllWarriors.Count];
            for (int i = 0; i < warriors.Length; i++)
            {
                warriors[i] = army.AddWarrior(armyInfo.AllWarriors[i], i + 1, 0, 0);
            }
            return warriors;
        }
    }
}
