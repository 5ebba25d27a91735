/*
 * Modal frame for enhancing the equip in the static viewEquip, one level at a time or all at once.
 * Both handlers run the same gates in the same order. Gold comes first: the cost is enhanceGold
 * indexed by the current level, and a shortfall goes to the shop's insufficient-gold handling.
 * Next, the equip level must stay below the user's level. For example, an equip at 9 with a user
 * at 10 costs enhanceGold[9] and asks for 10, while 10 against 10 shows a toast. Only after both
 * pass is an enhance request sent. Active simply tells the wrapper to draw viewEquip.
 */
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;
using UnityEngine;
using view;

namespace LittleEmpire2.GameLogic.UI
{
    class EquipStrengthenFrame : GUIFrame
    {
        public static EquipStrengthenFrame Instance;
        public static PBViewEquip viewEquip;
        public static int StrengthenNum = 1;
        public EquipStrengthenFrame(int id)
            : base(id)
        {
            Instance = this;
            isModal = true;
        }

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(SysUtil.StringToHash("EquipStrengthen"), HandleEquipStrengtheng);
            mgr.RegisterHandler(SysUtil.StringToHash("OneKeyEquipStrengthen"), HandleOneKeyEquipStrengtheng);

        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(SysUtil.StringToHash("EquipStrengthen"), HandleEquipStrengtheng);
            mgr.UnRegisterHandler(SysUtil.StringToHash("OneKeyEquipStrengthen"), HandleOneKeyEquipStrengtheng);
        }
        public override void Active()
        {
            base.Active();
            CallWapperFunction("InitUI", viewEquip);
        }

        void HandleEquipStrengtheng(GUIMsg msg)
        {
            DataSysUser userdata = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            config.PBEquipConf equipConf = App.Game.ConfigureMgr.GetEquipConf(viewEquip.gid);
            config.PBEquipEnhanceConf enhanceconf = App.Game.ConfigureMgr.Cfg.equipEnhanceConfs;
            // Gold is checked before the level cap, so when both fail only the gold handling runs.
            if (enhanceconf.enhanceGold[viewEquip.level] > userdata.ViewUser.gold)
            {
                ShopFrame.Instance.DealInsufficientGold();
            }
            else if(viewEquip.level >= userdata.ViewUser.level)
            {
                UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_209"), 0.0f);
                return;
            }
            else
            {
                Logger.Log(" viewEquip.level " + viewEquip.level + "   userdata.ViewUser.level" + userdata.ViewUser.level);
                // Asks for the next level, with 0 where the batched path in EquipInformationFrame
                // passes the levels gained.
                HttpItemSender.SendEquipEnhanceRequset(viewEquip.id,viewEquip.level+1,0);
            }
        }

        void HandleOneKeyEquipStrengtheng(GUIMsg msg)
        {
            DataSysUser userdata = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            config.PBEquipConf equipConf = App.Game.ConfigureMgr.GetEquipConf(viewEquip.gid);
            config.PBEquipEnhanceConf enhanceconf = App.Game.ConfigureMgr.Cfg.equipEnhanceConfs;
            if (enhanceconf.enhanceGold[viewEquip.level] > userdata.ViewUser.gold)
            {
                ShopFrame.Instance.DealInsufficientGold();
            }
            else if (viewEquip.level >= userdata.ViewUser.level)
            {
                UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_209"), 0.0f);
                return;
            }
            else
            {

                Logger.Log(" viewEquip.level " + viewEquip.level + "   userdata.ViewUser.level" + userdata.ViewUser.level);
                // Same request with -1 in place of a target level.
                HttpItemSender.SendEquipEnhanceRequset(viewEquip.id, -1, 0);
            }
        }

    }
}
