/*
 * Click handler for a battle list row: clicks on the player's own row are ignored, and any other
 * row posts a PvpWithOtherMsg carrying that row's BattleItemInfo through the GUI message manager.
 * Awake takes the row reference from a sibling XDataBattleItemClk when one exists.
 */
using System.Security.Cryptography;
using LittleEmpire2;
using LittleEmpire2.Base.Sound;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using LittleEmpire2.GameLogic.UI.Utils;
using UnityEngine;
using rpc;
using config;
using view;

public class BattleItemClk : MonoBehaviour    
{
    public GameObject BattleItem;
    void OnClick()
    {
        // Info must already be set by one of BattleItem's Init methods.
        if (BattleItem.GetComponent<BattleItem>().Info.Self)
        {
            return;
        }
        PvpWithOtherMsg Msg  = new PvpWithOtherMsg("PvpWithOtherMsg");
        Msg.Item             = BattleItem.GetComponent<BattleItem>().Info;
        App.Game.GUIFrameMgr.GUIMsgMgr.SendMsg(Msg);  
    }   
    void Awake()
    {
        XDataBattleItemClk BaseTypeCls = this.GetComponent<XDataBattleItemClk>();
        if (BaseTypeCls != null)
        {
            this.enabled = BaseTypeCls.enabled;
            this.BattleItem = BaseTypeCls.BattleItem;
        }

    }
    
}
