namespace LittleEmpire2.GameLogic.HttpMsgSender
{
    using Controller;
    using GameLogic;
    using GameLogic.DataSystem;
    using GameLogic.Network.Http;
    using GameLogic.UI;
    using protobuf;
    using rpc;
    using System;
    using System.Collections.Generic;
    using UI;

    public class HttpRuneSender
    {
        /// <summary>
        /// Changes the caller's list in place, removing entries of zero or below before they are
        /// sent.
        /// </summary>
        public static void SendRuneChooseMessage(List<int> runeList)
        {
            runeList.RemoveAll(e => e <= 0);
            PBEquipRuneMessage pbMsg = HttpMessageBuilder.Instance.BuildCommonMessage<PBEquipRuneMessage>();
            pbMsg.request.runeGid.AddRange(runeList);
            PBBaseMessage bmsg = new PBBaseMessage {
                action = PBBaseMessage.Action.EQUIP_RUNE,
                equipRune = pbMsg
            };
            DataSysRune dataRune = App.Game.DataSysMgr.GetDataSys(DataSystemEnum.Rune) as DataSysRune;
            // The carried runes are refreshed both before sending and again after the server
            // accepts the change.
            dataRune.RefreshCarruedRuneByViewUser();
            App.HttpManager.SendMessage(bmsg, new HttpCallback(delegate (PBBaseMessage req, PBBaseMessage resp) {
                dataRune.RefreshCarruedRuneByViewUser();
                // On success the rune preview closes, and an open hero preparation screen redraws
                // its runes.
                App.Game.GUIFrameMgr.DeActive(GuiFrameType.RunePreview, false);
                if (App.Game.GUIFrameMgr.IsActive(GuiFrameType.FightHeroPrepareFrame))
                {
                    FightHeroPrepareFrame.Instance.CallWapperFunction("RefreshSelectedRunes", null);
                }
            }, true));
            Logger.Log("SendRuneChooseMessage,count:" + runeList.Count);
        }
    }
}
