/*
 * Handles a random-event balloon click. It opens RandomEventFrame when the user's userBlackMarker,
 * userMysteryBox or randomEventEnemyAttack is valid, and otherwise only logs. Awake takes its
 * enabled flag from a sibling XDataGameLogicReceiver.
 */
using UnityEngine;

using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2;

using LBData = LBE.Data;
using view;
using rpc;

public class GameLogicReceiver : MonoBehaviour
{
    void RandomEventBalloonClick()
    {
        // Clicks are ignored entirely while a newbie guide is active.
        if (App.Game.NewbieGuideMgr.ActiveNewbieGuide == null)
        {
            DataSysUser dataSysUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            if (dataSysUser != null)
            {
                PBViewUserBlackMarker blackMarker = dataSysUser.ViewUser.userBlackMarker;
                PBViewUserMysteryBox mysteryBox = dataSysUser.ViewUser.userMysteryBox;
                PBViewUserEnemyAttack enemyAttack = dataSysUser.ViewUser.randomEventEnemyAttack;

                // Each event object may be null, and a null one counts as not valid.
                if ((blackMarker != null && blackMarker.isValid) ||
                    (mysteryBox != null && mysteryBox.isValid) ||
                    (enemyAttack != null && enemyAttack.isValid))
                {
                    App.Game.GUIFrameMgr.Active((int)GameFrameID.RandomEventFrame);
                }
                else
                {
                    Logger.Log("no random event is valid right now.");
                }
            }
        }
    }

    #region implement interface   当快速方式时初始化行为

    void Awake()
    {
        XDataGameLogicReceiver xdata = GetComponent<XDataGameLogicReceiver>();

        if (null != xdata)
        {
            this.enabled = xdata.enabled;
        }
    }
    #endregion
}
