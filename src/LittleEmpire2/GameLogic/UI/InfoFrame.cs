/*
 * Defines the modal and non-modal popup frames for info text, activity rules, the activity shop,
 * item confirmation, item interaction, language selection, login account lists, loading, loot and
 * loot target lists. Most frames store themselves in a static Instance when they are constructed,
 * so other code can reach them. The frame's Active method then pushes this stored state to the
 * view through CallWapperFunction. Callers must set a frame's fields, or call its show method,
 * before activation, because Active reads that state. Button handlers are keyed by the hash of a
 * message name, and most of them close their frame through App.Game.GUIFrameMgr.
 */
using System.Collections.Generic;
using LittleEmpire2.GameLogic.Controller;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameEvent;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.Storage;
using LittleEmpire2.Base.Sound;
using LittleEmpire2.Base.Util;
using userconfigs ;
using view;

namespace LittleEmpire2.GameLogic.UI
{
    public class InfoFrame : GUIFrame
    {
        /// <summary>
        /// Set only by ShowPanel and read on every activation, so the view always gets the text of
        /// the most recent ShowPanel call.
        /// </summary>
        private string contentText;
        public InfoFrame(int id)
            : base(id)
        {
            // Each construction overwrites the static Instance, so the last-built frame wins;
            // ShowPanel dereferences Instance and throws NullReferenceException if no InfoFrame
            // has been built yet.
            Instance = this;
            this.isModal = true;
            this.needBlurScene = false;
        }

        public static InfoFrame Instance = null;

        public static void ShowPanel(string contentText)
        {
            // The text is stored before activation because Active is what hands contentText to the
            // view.
            Instance.contentText = contentText;
            App.Game.GUIFrameMgr.Active(Instance.ID);
        }

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            // The message name is hashed the same way in UnRegisterHandlers, so both calls must
            // use the identical string or the handler would never be removed.
            mgr.RegisterHandler(SysUtil.StringToHash("OnInfoUICloseBtn"), OnClose);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(SysUtil.StringToHash("OnInfoUICloseBtn"), OnClose);
        }

        public override void Active()
        {
            base.Active();
            this.CallWapperFunction("SetContent",this.contentText);
        }

        public void OnClose(GUIMsg message)
        {
            App.Game.GUIFrameMgr.DeActive(this.ID);
        }
    }

    public class IntegralInfoUIFrame : GUIFrame
    {
        public IntegralInfoUIFrame(int id)
            : base(id)
        {
            Instance = this;
            this.isModal = true;
            this.needBlurScene = false;
        }

        public static IntegralInfoUIFrame Instance = null;

        /// <summary>
        /// Starts empty and is filled by other code; every activation passes the whole list to the
        /// view's RefreshUI, so an untouched list reaches the view as an empty list.
        /// </summary>
        public List<userconfigs.PBActivityRuleConf> rules = new List<userconfigs.PBActivityRuleConf>();

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
        }

        public override void Active()
        {
            base.Active();
            this.CallWapperFunction("RefreshUI", this.rules);
        }
    }

    public class IntegralShopUIFrame : GUIFrame
    {
        public IntegralShopUIFrame(int id)
            : base(id)
        {
            Instance = this;
            this.isModal = true;
            this.needBlurScene = false;
        }

        public static IntegralShopUIFrame Instance = null;

        /// <summary>
        /// CurrentUserLeftScore, rules and currentLeftTimeDic are public state that nothing here
        /// hands to the view, since Active calls RefreshUI with null.
        /// </summary>
        public int CurrentUserLeftScore;
        public List<PBActivityRuleConf> rules = new List<PBActivityRuleConf>();
        public Dictionary<int, int> currentLeftTimeDic = new Dictionary<int, int>();

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
        }

        public override void Active()
        {
            base.Active();
            this.CallWapperFunction("RefreshUI", null);
        }
    }

    class ItemConfirmFrame : GUIFrame
    {
        /// <summary>
        /// Static, so it is shared by every ItemConfirmFrame; HandleItemConfirm sends it as the
        /// quantity to sell or use.
        /// </summary>
        public static int confirmNum = 1;
        /// <summary>
        /// Not reset in Active, so it keeps its last value until a caller sets it; any value other
        /// than ESellItem makes HandleItemConfirm send a use request.
        /// </summary>
        public static EItemConfirmType confirmType;

        public static ItemConfirmFrame Instance;

        public ItemConfirmFrame(int id)
            : base(id)
        {
            Instance = this;
            this.isModal = true;
        }

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(SysUtil.StringToHash("CloseItemConfirm"), this.HandleCloseItemConfirm);
            mgr.RegisterHandler(SysUtil.StringToHash("ItemConfirm"), this.HandleItemConfirm);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(SysUtil.StringToHash("CloseItemConfirm"), this.HandleCloseItemConfirm);
            mgr.UnRegisterHandler(SysUtil.StringToHash("ItemConfirm"), this.HandleItemConfirm);
        }

        public override void Active()
        {
            base.Active();
            // Resets the quantity to 1 before BuildUI runs, so the view builds with it and not
            // with the value left from the last use.
            confirmNum = 1;
            this.CallWapperFunction("BuildUI", null);
        }

        private void HandleCloseItemConfirm(GUIMsg msg)
        {
            // Closes by the fixed GameFrameID rather than this frame's own ID.
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.ItemConfirmFrame);
        }

        /// <summary>
        /// Sells or uses confirmNum of the bag's item (BagFrame.viewItem), then closes.
        /// </summary>
        private void HandleItemConfirm(GUIMsg msg)
        {
            // A sell request sends the item's id, gid and quantity, while a use request sends only
            // id and quantity; the frame closes after either request is sent.
            PBViewItem item = BagFrame.viewItem;
            if (confirmType == EItemConfirmType.ESellItem)
            {
                HttpItemSender.SendSellBagItemRequset(item.id, item.gid, confirmNum);
            }
            else
            {
                HttpItemSender.SendPBItemUseMessage(item.id, confirmNum);
            }
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.ItemConfirmFrame);
        }
    }

    public class ItemInteractionUIFrame : GUIFrame
    {
        /// <summary>
        /// Static flag set by ShowItemInteractionUIFrame and not read inside this class.
        /// </summary>
        public static bool NeedShowNum;

        public ItemInteractionUIFrame(int id) : base(id)
        {
            Instance = this;
            isModal = true;
            needBlurScene = false;
            needResBarType = ENeedResBarType.eIgnore;
        }
        public static ItemInteractionUIFrame Instance = null;
        /// <summary>
        /// Built by ShowItemInteractionUIFrame, with the item gid placed in type, and passed to the
        /// view's InitUI on each activation.
        /// </summary>
        private PBViewReward reward;

        /// <summary>
        /// -1 means nothing to show; Active shows a set value once and then resets it to -1. The
        /// two fields use different tests: heroUpgrade 0 is skipped because its test is &gt; 0,
        /// while heroStar 0 calls RefreshHeroStar(0).
        /// </summary>
        public int heroUpgrade = -1;
        public int heroStar = -1;

        public override void Active()
        {
            base.Active();
            // InitUI always runs first, and the optional hero refresh calls follow it within the
            // same activation.
            CallWapperFunction("InitUI", reward);
            if (heroUpgrade>0)
            {
                CallWapperFunction("RefreshHeroUpgrade", heroUpgrade);
                heroUpgrade = -1;
            }
            if (heroStar >= 0)
            {
                CallWapperFunction("RefreshHeroStar", heroStar);
                heroStar = -1;
            }
        }

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(SysUtil.StringToHash("CloseInteractionUI"), CloseItemInteractionMsg);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(SysUtil.StringToHash("CloseInteractionUI"), CloseItemInteractionMsg);
        }

        public void ShowItemInteractionUIFrame(int itemGid,int level,bool needShowNum)
        {
            // The reward and flag are stored before activation because Active reads reward.
            this.reward = new PBViewReward() { type = itemGid ,level =level};
            NeedShowNum = needShowNum;
            App.Game.GUIFrameMgr.Active((int)GameFrameID.ItemInteractionFrame);
        }

        private void CloseItemInteractionMsg(GUIMsg msg)
        {
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.ItemInteractionFrame);
            // Plays the bubble sound once, without looping, after the frame is closed.
            App.SoundMgr.Play(AudioResources.bubble, false, false, 1f);
        }
    }

    public class LanguageSelectionFrame : GUIFrame
    {
        public LanguageSelectionFrame(int id)
            : base(id)
        {
            Instance = this;
            this.isModal = true;
            this.needBlurScene = false;
        }

        public static LanguageSelectionFrame Instance = null;

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(SysUtil.StringToHash("OnLanguageSelectCloseBtn"), OnCloseBtn);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(SysUtil.StringToHash("OnLanguageSelectCloseBtn"), OnCloseBtn);
        }

        public override void Active()
        {
            base.Active();
        }

        private void OnCloseBtn(GUIMsg message)
        {
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.LanguageSelectionFrame);
        }
    }

    class LatestLoginAccountFrame : GUIFrame
    {
        public LatestLoginAccountFrame(int id)
            : base(id)
        {
            Instance = this;
            // Non-modal, unlike most frames here.
            this.isModal = false;
        }

        public static LatestLoginAccountFrame Instance = null;

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(SysUtil.StringToHash("XMessage"), HandleXMessage);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(SysUtil.StringToHash("XMessage"), HandleXMessage);
        }

        private void HandleXMessage(GUIMsg msg)
        {
            XGUIMsg xmsg = msg as XGUIMsg;
            if (xmsg == null)
            {
                return;
            }
        }
    }

    class LoadingFrame : GUIFrame
    {
        public LoadingFrame(int id)
            : base(id)
        {
            this.isModal = true;
            // Disables the show animation and keeps no static Instance, unlike the other frames in
            // this file.
            this.haveShowAnimation = false;
        }

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(SysUtil.StringToHash("XMessage"), HandleXMessage);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(SysUtil.StringToHash("XMessage"), HandleXMessage);
        }

        private void HandleXMessage(GUIMsg msg)
        {
            XGUIMsg xmsg = msg as XGUIMsg;
            if (xmsg == null)
            {
                return;
            }
        }
    }

    class LoginedAccountListFrame : GUIFrame
    {
        public LoginedAccountListFrame(int id)
            : base(id)
        {
            Instance = this;
            this.haveShowAnimation = false;
            this.isModal = false;
        }

        public static LoginedAccountListFrame Instance = null;

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(SysUtil.StringToHash("CloseLoginedAccountUI"), HandleCloseMessage);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(SysUtil.StringToHash("CloseLoginedAccountUI"), HandleCloseMessage);
        }

        private void HandleCloseMessage(GUIMsg msg)
        {
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.AccountLoginedListFrame);
            // Closing the saved-account list returns the player to the account login view.
            GameState.LoginState.ShowAccountLoginView();
        }

        public void SelectAccount(PBViewUserAccount account)
        {
            // The as cast yields null if the data system is not a DataSysLocalAccount, and the
            // next line would then throw.
            DataSysLocalAccount localAccount = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_LOCAL_ACCOUNT) as DataSysLocalAccount;
            // Caches the chosen credentials locally before the same email and password are sent
            // with the server list request.
            localAccount.LoginCachedEmail = account.email;
            localAccount.LoginCachedPassword = account.password;

            Http_Login_Sender.SendGetServerListRequest(account.email, account.password);

            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.AccountLoginedListFrame);
            // The server select frame is closed only if it is currently open.
            if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.GlobalServerSelectFrame) == true)
            {
                App.Game.GUIFrameMgr.DeActive((int)GameFrameID.GlobalServerSelectFrame);
            }
        }

        public override void Active()
        {
            base.Active();
            CallWapperFunction("InitAccounts", null);
        }
    }

    class LootFrame : GUIFrame
    {
        public LootFrame(int id)
            : base(id)
        {
            Instance = this;
            this.isModal = true;
        }

        public static LootFrame Instance = null;

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(SysUtil.StringToHash("XMessage"), HandleXMessage);
            // Subscribes to a game event as well as a GUI message, so LootFrame gets
            // WarAvoidItemUpdate only between RegisterHandlers and UnRegisterHandlers.
            App.Game.EventMgr.RegisterHandler("WarAvoidItemUpdate", HandleUpdateTimeDataFromServer);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(SysUtil.StringToHash("XMessage"), HandleXMessage);
            App.Game.EventMgr.UnRegisterHandler("WarAvoidItemUpdate", HandleUpdateTimeDataFromServer);
        }

        private void HandleXMessage(GUIMsg msg)
        {
            XGUIMsg xmsg = msg as XGUIMsg;
            if (xmsg == null)
            {
                return;
            }
        }

        public override void Active()
        {
            base.Active();
            CallWapperFunction("InitUI", null);
        }

        public override void DeActive()
        {
            base.DeActive();
        }

        #region 处理数据逻辑
        public void HandleUpdateTimeDataFromServer(Event even)
        {
            // Server updates that arrive while the frame is hidden are dropped; the view is told
            // to update only while the frame is shown.
            if (IsActive)
            {
                CallWapperFunction("UpdateWarAvoidItemTime", null);
            }
        }
        #endregion
    }

    public class LootListFrame : GUIFrame
    {
        public LootListFrame(int id)
            : base(id)
        {
            this.isModal = true;
            this.needResBarType = ENeedResBarType.eNeed;

            Instance = this;
        }

        public static LootListFrame Instance = null;
        /// <summary>
        /// Last fragment requested via HandleFragmentClick, reused by the refresh button; it is 0
        /// until the first click.
        /// </summary>
        private int fragmentId;

        private List<PBViewPVPOpponent> list;
        public override void Active()
        {
            base.Active();
            // The stored list is pushed to the view first; the newbie guide then advances one
            // step, but only if an active guide's arrow targets "Button".
            CallWapperFunction("RefreshLootListUsers", list);
            //新手指引：点击搜寻
            if (App.Game.NewbieGuideMgr.ActiveNewbieGuide != null
                && App.Game.NewbieGuideMgr.ActiveNewbieGuide.mArrow.mNameTarget == "Button")
            {
                App.Game.NewbieGuideMgr.NextStep();
            }
        }

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(SysUtil.StringToHash("CloseLootListMsg"), HandleCloseLootListMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("RefreshLootTargetMsg"), HandleRefreshTargetMsg);
        }
        /// <summary>
        /// If the frame is closed, activating it makes Active push the list; if it is already open,
        /// the list is pushed directly. Either way the view gets the list exactly once.
        /// </summary>
        public void HandleLootListMsg(List<PBViewPVPOpponent> list)
        {
            this.list = list;
            if (!App.Game.GUIFrameMgr.IsActive((int)GameFrameID.LootListFrame))
            {
                App.Game.GUIFrameMgr.Active((int)GameFrameID.LootListFrame);
            }
            else
            {
                CallWapperFunction("RefreshLootListUsers", list);
            }
        }

        public void HandleFragmentClick(int fragmentId)
        {
            // The id is stored in the static DataSysPlayBackData.LootFragmentId and in this frame,
            // so a later refresh requests the same fragment.
            DataSysPlayBackData.LootFragmentId = fragmentId;
            HttpLootListSender.SendLootListRequest(fragmentId);
            this.fragmentId = fragmentId;
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(SysUtil.StringToHash("CloseLootListMsg"), HandleCloseLootListMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("RefreshLootTargetMsg"), HandleRefreshTargetMsg);
        }

        private void HandleCloseLootListMsg(GUIMsg msg)
        {
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.LootListFrame);
            App.SoundMgr.Play(AudioResources.bubble, false, false, 1f);
        }

        private void HandleRefreshTargetMsg(GUIMsg msg)
        {
            // Re-requests targets for the last clicked fragment id.
            HttpLootListSender.SendLootListRequest(fragmentId);
        }
    }
}
