/*
 * Holds the state for a modal count picker. A caller sets the callbacks, and then
 * ShowUseCountFrame stores the item and a capped maximum and activates the frame, whose Active
 * passes the item gid to the wrapper's InitItem. DeActive clears both callbacks and the static
 * SellItem flag, so each opening starts without the previous caller's settings.
 */
using System;
using System.Linq;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.Base;
using UnityEngine;
using LittleEmpire2.GameLogic.Conf;
using LittleEmpire2.Base.Sound;
namespace LittleEmpire2.GameLogic.UI
{
    public class UseCountFrame : GUIFrame
    {
        /// <summary>
        /// Static, so it is shared by all instances; it is reset to false on every DeActive.
        /// </summary>
        public static bool SellItem;
        public static UseCountFrame Instance;
        /// <summary>
        /// Defaults to ViewTypeForBag, which is 1.
        /// </summary>
        public int ViewType = ViewTypeForBag;
        public static readonly int ViewTypeForBag = 1;
        public delegate void CallbackOneInt(int intValue);
        public delegate void CallbackTwoInt(int intValue, int intValue2);
        public CallbackTwoInt CallbackClickConfirm;
        public CallbackOneInt CallbackNumberChange;
        public long UseItemId;
        public int UseItemGid;
        public int UseItemNumber;
        public int MaxValue;
        public int SynthesisGemLevel;

        public UseCountFrame(int id)
            : base(id)
        {
            Instance = this;
            isModal = true;
            needBlurScene = false;
            needResBarType = ENeedResBarType.eIgnore;
        }

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(SysUtil.StringToHash("CloseUseCountMsg"), HandleCloseShopCountMsg);
        }


        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(SysUtil.StringToHash("CloseUseCountMsg"), HandleCloseShopCountMsg);
        }

        public override void Active()
        {
            base.Active();
            CallWapperFunction("InitItem", UseItemGid);
        }

        public void HandleCloseShopCountMsg(GUIMsg msg)
        {
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.UseCountFrame);
            App.SoundMgr.Play(AudioResources.bubble);
        }

        public override void DeActive()
        {
            base.DeActive();
            CallbackClickConfirm = null;
            CallbackNumberChange = null;
            SellItem = false;
        }

        /// <summary>
        /// Forwards the given cost to the wrapper; nothing here computes it.
        /// </summary>
        public void SetTotalCost(int cost)
        {
            CallWapperFunction("SetTotalCost", cost);
        }

        public void ShowUseCountFrame(long itemId, int itemGid, int maxValue = Int32.MaxValue)
        {
            UseItemGid = itemGid;
            UseItemId = itemId;
            DataSysUser user = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            // The cap is the smaller of maxValue and the owned count of the item with this id.
            // Owning 7 with the default Int32.MaxValue gives 7, and with maxValue 3 gives 3. The
            // item must be present in the user's item list.
            MaxValue = Mathf.Min(maxValue, user.ViewUser.items.Find(e => e.id == itemId).count);
            // The fields are set first because Active reads UseItemGid.
            App.Game.GUIFrameMgr.Active((int)GameFrameID.UseCountFrame);
        }
    }
}
