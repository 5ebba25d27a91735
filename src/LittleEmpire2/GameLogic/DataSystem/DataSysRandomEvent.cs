/*
 * Takes the latest end time among the random events that the user data marks valid. When that time
 * differs from the last one shown, it opens the random event frame and records the time, so the
 * same events do not open the frame again.
 */
using LittleEmpire2.GameLogic.UI;

namespace LittleEmpire2.GameLogic.DataSystem
{
    /// <summary>
    /// The random events (black market, mystery box, enemy attack) that the city response brings.
    /// CheckHightlightEvent shows the random event frame once for each event that has come.
    /// </summary>
    public class DataSysRandomEvent : DataSys
    {
        private long highlightedEndTime;

        public DataSysRandomEvent(int id) : base(id)
        {
        }

        public void CheckHightlightEvent()
        {
            DataSysUser user = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            if (user == null || user.ViewUser == null)
            {
                return;
            }
            // 0 stands for no valid event; a valid black market ending at 500 and a valid mystery
            // box ending at 800 give 800.
            long endTime = 0;
            if (user.ViewUser.userBlackMarker != null && user.ViewUser.userBlackMarker.isValid)
            {
                endTime = System.Math.Max(endTime, user.userBlackMarkerEndTime);
            }
            if (user.ViewUser.userMysteryBox != null && user.ViewUser.userMysteryBox.isValid)
            {
                endTime = System.Math.Max(endTime, user.userMysteryBoxEndTime);
            }
            if (user.ViewUser.randomEventEnemyAttack != null && user.ViewUser.randomEventEnemyAttack.isValid)
            {
                endTime = System.Math.Max(endTime, user.randomEventEnemyAttackEndTime);
            }
            // Nothing is recorded while the frame is already open, so the same end time can still
            // open the frame once it has closed.
            if (endTime != 0 && endTime != highlightedEndTime && !App.Game.GUIFrameMgr.IsActive((int)GameFrameID.RandomEventFrame))
            {
                highlightedEndTime = endTime;
                App.Game.GUIFrameMgr.Active((int)GameFrameID.RandomEventFrame);
            }
        }
    }
}
