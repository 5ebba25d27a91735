/*
 * Sends the player's chosen rune set to the server and, once the request succeeds, refreshes the
 * rune data and closes or redraws the screens that show it.
 */
namespace LittleEmpire2.GameLogic.HttpMsgSender
{
    using Controller;
    using GameLogic;
    using GameLogic.DataSystem;
    using GameLogic.Network.Http;
    using GameLogic.UI;
    using rpc;
    using System;
    using System.Collections.Generic;
    using UI;

    public class HttpRuneSender
    {
        public static void SendRuneChooseMessage(List<int> runeList)
        {
            // Drops non-positive ids from the caller's own list in place. For example, [3, 0, 7,
            // -1] becomes [3, 7], both for the request and for the count logged at the end.
            runeList.RemoveAll(e => e <= 0);
            PBEquipRuneMessage pbMsg = HttpMessageBuilder.Instance.BuildCommonMessage<PBEquipRuneMessage>();
            pbMsg.request.runeGid.AddRange(runeList);
            PBBaseMessage bmsg = new PBBaseMessage {
                action = PBBaseMessage.Action.EquipRune,
                equipRune = pbMsg
            };
            // The carried runes are refreshed from the view user before sending and again in the
            // success callback, through the same captured instance.
            DataSysRune dataRune = App.Game.DataSysMgr.GetDataSys(LittleEmpire2.GameLogic.DataSystem.DataSysID.DS_RUNE) as DataSysRune;
            dataRune.RefreshCarruedRuneByViewUser();
            App.HttpManager.SendMessage(bmsg, new HttpCallback(delegate (PBBaseMessage req, PBBaseMessage resp) {
                dataRune.RefreshCarruedRuneByViewUser();
                // On success the rune chooser closes, and an open hero preparation screen redraws
                // its runes.
                App.Game.GUIFrameMgr.DeActive((int)LittleEmpire2.GameLogic.UI.GameFrameID.RuneChooseFrame, false);
                if (App.Game.GUIFrameMgr.IsActive((int)LittleEmpire2.GameLogic.UI.GameFrameID.FightHeroPrepare))
                {
                    FightHeroPrepareFrame.Instance.CallWapperFunction("RefreshSelectedRunes", null);
                }
            }, true));
            Logger.Log("SendRuneChooseMessage,count:" + runeList.Count);
        }
    }
}
