/*
 * Pairs the winner flag with the warriors the left side lost. Both are set once in the constructor
 * and only read afterward.
 */
using System.Collections.Generic;

namespace LBE.Data
{
    /// <summary>
    /// The outcome of a finished fight.
    /// </summary>
    public class BattleResult
    {
        public bool IsLeftWin { get; private set; }
        public List<WarriorInfo> LeftDeadWarriors { get; private set; }

        public BattleResult(bool isLeftWin, List<WarriorInfo> leftDeadWarriors)
        {
            IsLeftWin = isLeftWin;
            LeftDeadWarriors = leftDeadWarriors;
        }
    }
}
