/*
 * Shows the player's hero list in one of several modes held in the static eOpenModel. The Show*
 * methods prepare an item-use mode: they store the item gid, clear the target hero, hide souls,
 * set the mode and activate the frame. In those modes SetHeroAndCount tracks a pending count of
 * the item for one hero. That count is sent as a use-item request when the target changes or when
 * the frame closes. Other handlers hand a hero off to the inheritance, information or
 * soul-conversion flows.
 */
using UnityEngine;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.Base.Sound;

namespace LittleEmpire2.GameLogic.UI
{
    class HeroListFrame : GUIFrame
    {

        /// <summary>
        /// Static so callers can set it before activation. DeActive always resets it to eHero.
        /// </summary>
        public static HeroListFrameOpenModel eOpenModel = HeroListFrameOpenModel.eHero;

        public static HeroListFrame Instance = null;

        /// <summary>
        /// Cleared to false on every DeActive.
        /// </summary>
        public static bool viewMulServerPvpHeros = false;

        /// <summary>
        /// Passed to the UI wrapper on Active. The Show* methods set it to false, and DeActive sets
        /// it back to true.
        /// </summary>
        public bool ShowSoul = true;

        #region Common Required UI Data

        /// <summary>
        /// itemGid, heroId and count describe one pending item use: which item, which hero, and how
        /// many items have not been sent yet.
        /// </summary>
        public int itemGid;
        public long heroId;
        public int count;

        #endregion Common Required UI Data

        public HeroListFrame(int id)
            : base(id)
        {
            Instance = this;

            isModal = true;
        }

        #region override functions

        override internal void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);

            mgr.RegisterHandler(SysUtil.StringToHash("HeroListToBattle"), HandleHeroListToBattle);
            mgr.RegisterHandler(SysUtil.StringToHash("HeroListInherit"), HandleHeroListInherit);
            mgr.RegisterHandler(SysUtil.StringToHash("SelectHeroInList"), HandleSelectHeroInList);
            mgr.RegisterHandler(SysUtil.StringToHash("HeroListEvolve"), HandleHeroListEvolve);
            mgr.RegisterHandler(SysUtil.StringToHash("CloseHeroList"), HandleCloseHeroList);
            mgr.RegisterHandler(SysUtil.StringToHash("ConvertSoulToHero"), HandleConvertSoulToHero);
        }

        override internal void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);

            mgr.UnRegisterHandler(SysUtil.StringToHash("HeroListToBattle"), HandleHeroListToBattle);
            mgr.UnRegisterHandler(SysUtil.StringToHash("HeroListInherit"), HandleHeroListInherit);
            mgr.UnRegisterHandler(SysUtil.StringToHash("SelectHeroInList"), HandleSelectHeroInList);
            mgr.UnRegisterHandler(SysUtil.StringToHash("HeroListEvolve"), HandleHeroListEvolve);
            mgr.UnRegisterHandler(SysUtil.StringToHash("CloseHeroList"), HandleCloseHeroList);
            mgr.UnRegisterHandler(SysUtil.StringToHash("ConvertSoulToHero"), HandleConvertSoulToHero);
        }

        override public void Active()
        {
            base.Active();

            // Set before InitHeroListUI so the list is built with the soul setting already
            // applied.
            CallWapperFunction("SetShowSoul", ShowSoul);

            CallWapperFunction("InitHeroListUI", null);

            DataSysUser user = App.Game.DataSysMgr.DataSysUser;

            // Removed again in DeActive.
            user.Change += OnDataChange;
        }

        public void OnDataChange(DataSysUser obj)
        {
            // User data changes refresh the list only while the frame is open in plain hero mode,
            // not in item-use modes.
            if(IsActive == true)
            {
                if(eOpenModel == HeroListFrameOpenModel.eHero)
                {
                    RefreshDatas();
                }
            }
        }

        /// <summary>
        /// 为英雄增加经验
        /// </summary>
        /// <param name="itemGid"></param>
        public void ShowExpForHeros(int itemGid)
        {
            // Clearing heroId means the first SetHeroAndCount call cannot flush a pending use for
            // a hero from an earlier session.
            heroId = 0;

            this.itemGid = itemGid;

            ShowSoul = false;

            eOpenModel = HeroListFrameOpenModel.eHeroExp;

            App.Game.GUIFrameMgr.Active((int)GameFrameID.HeroListFrame);
        }

        /// <summary>
        /// 为英雄重置增加经验
        /// </summary>
        /// <param name="itemGid"></param>
        public void ShowResetHeros(int itemGid)
        {
            heroId = 0;

            this.itemGid = itemGid;

            ShowSoul = false;

            eOpenModel = HeroListFrameOpenModel.eHeroReset;

            App.Game.GUIFrameMgr.Active((int)GameFrameID.HeroListFrame);
        }

        /// <summary>
        /// 名将残卷
        /// </summary>
        public void ShowMasterLevelHeros(int itemGid)
        {
            heroId = 0;

            this.itemGid = itemGid;

            ShowSoul = false;

            eOpenModel = HeroListFrameOpenModel.eHeroMasterLevelReset;

            App.Game.GUIFrameMgr.Active((int)GameFrameID.HeroListFrame);
        }
        

        /// <summary>
        /// Returns the pending, unsent item count for the current hero.
        /// </summary>
        public int GetRetainCount()
        {
            return count;
        }

        public void RefreshHeroList()
        {
            CallWapperFunction("RefreshCurrentList", null);
        }

        public void RefreshDatas()
        {
            CallWapperFunction("RefreshDataItems", null);
        }

        public void SetHeroAndCount(long newHeroId,int newCount)
        {
            // Flushes when the target hero changes. Example: heroId 5 with count 3, then a call
            // with (7, 1), sends 3 items for hero 5 and refreshes its entry. After that the frame
            // holds hero 7 with count 1. For the same hero the count is replaced, not added, so
            // newCount is that hero's running total.
            if ((heroId != 0) && (heroId != newHeroId) && (count > 0))
            {
               SendUseItemMsg(itemGid, count, heroId);

                CallWapperFunction("RefreshCurrentUsedItem",heroId);
            }
            
            count = newCount;
            heroId = newHeroId;
        }

        private void SendUseItemMsg(int itemGid, int count,long heroId)
        {
            DataSysItem dataSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ITEM) as DataSysItem;
            // The request takes the item id that DataSysItem maps from the gid, not the gid
            // itself.
            HttpItemSender.SendPBItemUseMessage(dataSys.GetItemId(itemGid), count, heroId);
        }

        override public void DeActive()
        {
            // A pending use is sent on close only when the hero, count and item gid are all
            // positive.
            if ((heroId > 0) && (count > 0) && (itemGid > 0))
            {
                SendUseItemMsg(itemGid, count, heroId);
            }

            // All item-use state and the mode are reset, so the next opening starts in plain hero
            // mode.
            eOpenModel = HeroListFrameOpenModel.eHero;
            heroId = 0;
            count = 0;
            itemGid = 0;
            ShowSoul = true;

            base.DeActive();

            DataSysUser user = App.Game.DataSysMgr.DataSysUser;

            // Pairs with the subscription made in Active, so changes no longer reach a closed
            // frame.
            user.Change -= OnDataChange;

            viewMulServerPvpHeros = false;
        }

        #endregion override functions

        #region handlers for messages

        private void HandleHeroListToBattle(GUIMsg msg)
        {
            QuickParamMsg quickParamMsg = msg as QuickParamMsg;
        }

        private void HandleHeroListInherit(GUIMsg msg)
        {
            QuickParamMsg quickParamMsg = msg as QuickParamMsg;

            Logger.Log("Click hero inherit - index: " + quickParamMsg._long);

            // Must be set before activation, because HeroInheritFrame.Active reads heroID
            // immediately.
            HeroInheritFrame.heroID = quickParamMsg._long;

            App.Game.GUIFrameMgr.Active((int)GameFrameID.HeroInheritFrame);
            // Closing the list runs DeActive here, which may flush a pending item use.
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.HeroListFrame, false);
        }

        private void HandleSelectHeroInList(GUIMsg msg)
        {
            QuickParamMsg quickParamMsg = msg as QuickParamMsg;

            Logger.Log("select hero in hero list - index: " + quickParamMsg._long);

            DataSysWarrior dataSysWarrior = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR) as DataSysWarrior;

            // The message's _long is the hero id. The hero and id are handed to
            // HeroInformationFrame through its static fields before it activates.
            view.PBViewHero selectHero = dataSysWarrior.GetHero(quickParamMsg._long);

            HeroInformationFrame.HeroID = quickParamMsg._long;
            HeroInformationFrame.Hero = selectHero;
            HeroInformationFrame.ShowState = 1;//only show info
            HeroInformationFrame.OpenFromHeroList = true;

            App.Game.GUIFrameMgr.Active((int)GameFrameID.HeroInformationFrame);
        }

        private void HandleHeroListEvolve(GUIMsg msg)
        {
            QuickParamMsg quickParamMsg = msg as QuickParamMsg;

            DataSysWarrior dataSysWarrior = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR) as DataSysWarrior;

            // Here the message carries a soul id in _int rather than a hero id.
            view.PBViewHero selectHero = dataSysWarrior.GetHeroBySoulID(quickParamMsg._int);

            if (selectHero == null)
            {
                return;
            }
            
            config.PBWarriorItemConf heroConfig = App.Game.ConfigureMgr.GetWarriorConf(selectHero.gid);

            // Logs and stops when the hero's level is below the evolve level configured for its
            // current upgrade.
            if ((selectHero != null) && (selectHero.level < heroConfig.GetEvolveLevel(selectHero.upgrade)))
            {
                Logger.Log("hero level not reached evolveLevel heroid:" + selectHero.id + "  level:"+selectHero.level + "   evolveLevel:" + heroConfig.GetEvolveLevel(selectHero.upgrade));
                return;
            }
        }

        private void HandleCloseHeroList(GUIMsg msg)
        {
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.HeroListFrame, false);

            App.SoundMgr.Play(AudioResources.bubble);
        }

        private void HandleConvertSoulToHero(GUIMsg msg)
        {
            QuickParamMsg quickMsg = msg as QuickParamMsg;

            // _int is the soul fragment id. Its config gives the hero gid the soul converts into.
            config.PBSoulFragmentConf soulConfig = App.Game.ConfigureMgr.GetSoulConf(quickMsg._int);

            // The resulting hero gid is recorded on BistroLotteryFrame before the conversion
            // request is sent.
            BistroLotteryFrame.Instance.ConvertHeroGid = soulConfig.recruitHeroId;

            Http_HeroManagemnet_Sender.SendPBConvertSoulToHeroMessage(quickMsg._int);
        }

        #endregion handlers for messages
    }
}
