/*
 * The main gem frame, modal and shown with the resource bar. Active rebuilds the bag list and
 * calls the wrapper's Init. While the frame is active, each UserGemCreate event from the game
 * event manager makes the wrapper check for new items. Synthesis uses two calls in order:
 * SendGemSynthesisMsg records the gem gid, level and amount, and SynthesisSuccess later turns them
 * into a toast.
 */
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameEvent;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.Base;
using view;

namespace LittleEmpire2.GameLogic.UI
{
    class GemFrame : GUIFrame
    {
        public static GemFrame Instance = null;
        /// <summary>
        /// 获取的宝石
        /// </summary>
        public static PBViewGem newGem;
        /// <summary>
        /// Set only by SendGemSynthesisMsg and read by SynthesisSuccess; all three stay 0 until the
        /// first call.
        /// </summary>
        private int currentGid;
        private int currentLevel;
        private int currentAmount;
        public GemFrame(int id)
            : base(id)
        {
            Instance = this;

            isModal = true;
            needResBarType = ENeedResBarType.eNeed;
        }

        /// <summary>
        /// Names the gem one level above the recorded level. Example: recording level 3 with amount
        /// 2 gives a text_693 toast filled with 2 and the name of the level 4 gem.
        /// </summary>
        public void SynthesisSuccess()
        {
            string gemName = GlobalTypeExtension.GetName((GlobalType)currentGid,currentLevel+1);
            UICommon.ShowToast(string.Format(MultilanguageMgr.GetMutiText("text_693"), currentAmount.ToString(), gemName), 0f);
            
        }

        /// <summary>
        /// Stores the details for the success toast; total is accepted but not kept.
        /// </summary>
        public void SendGemSynthesisMsg(int gid,int level,int total, int amount)
        {
            currentGid = gid;
            currentLevel = level;
            currentAmount = amount;
        }


        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);

            App.Game.EventMgr.RegisterHandler("UserGemCreate", HandleUserGemCreate);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
            App.Game.EventMgr.UnRegisterHandler("UserGemCreate", HandleUserGemCreate);
        }

        public void HandleUserGemCreate(Event even)
        {
            if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.GemFrame))
            {
                CallWapperFunction("CheckNewItem");
            }
        }

        public override void DeActive()
        {
            base.DeActive();
        }

        public override void Active()
        {
            base.Active();

            DataSysItem dsi = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ITEM) as DataSysItem;
            dsi.ReBuildBagList();
            CallWapperFunction("Init");
        }
    }
}
