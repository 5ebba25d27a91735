/*
 * Shows the player's stamina as "now/max", with the max taken from the level config. Start
 * subscribes to user-data changes and redraws on each one, then sends a sync request. OnDestroy
 * removes the handler.
 */
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;

namespace LittleEmpire2.GameLogic.Adventure
{
    public class EnergyBar : UnityEngine.MonoBehaviour
    {
        public UILabel EnergyLabel;

        private DataSysUser userData;

        void Start()
        {
            // Register data change event.
            userData = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
            userData.Change += OnDataChange;
            UpdateData(userData);

            // The label is drawn from locally held data before the sync request is sent.
            HttpGeneralSender.SendSyncRequest();
        }

        void UpdateData(DataSysUser userData)
        {
            EnergyLabel.text = userData.ViewUser.stamina + "/" + App.Game.ConfigureMgr.GetUserLevelConf(userData.ViewUser.level).stamina;
        }

        void OnDataChange(DataSysUser userData)
        {
            UpdateData(userData);
        }

        void OnDestroy()
        {
            userData.Change -= OnDataChange;
        }
    }
}
