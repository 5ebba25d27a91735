/*
 * Modal frame that shows either month card or life card info, depending on IsMonthCard. The flag
 * is read once each time the frame becomes active, so it must be set before activation to take
 * effect. The close and buy messages both just close the frame; this class sends no purchase
 * request.
 */
using config;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using userconfigs;

namespace LittleEmpire2.GameLogic.UI
{
    internal class MonthCardFrame : GUIFrame
    {
        public MonthCardFrame(int id) : base(id)
        {
            Instance = this;
            isModal = true;
        }

        public static MonthCardFrame Instance = null;

        public bool IsMonthCard;

        public PBMojoPriceConf PBGoldenMineConf;

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(SysUtil.StringToHash("MonthCardCloseMsg"), HandleMonthCardCloseMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("MonthCardBuyMsg"), HandleMonthCardBuyMsg);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(SysUtil.StringToHash("MonthCardCloseMsg"), HandleMonthCardCloseMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("MonthCardBuyMsg"), HandleMonthCardBuyMsg);
        }

        private void HandleMonthCardCloseMsg(GUIMsg msg)
        {
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.MonthCardFrame);
        }
    

        /// <summary>
        /// Closes the frame the same way HandleMonthCardCloseMsg does.
        /// </summary>
        private void HandleMonthCardBuyMsg(GUIMsg msg)
        {
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.MonthCardFrame);
        }

        public override void Active()
        {
            base.Active();

            // A bool field starts as false, so a frame activated without setting the flag shows
            // the life card info.
            if (IsMonthCard)
            {
                CallWapperFunction("ShowMonthCardInfo", null);
            }
            else
            {
                CallWapperFunction("ShowLifeCardInfo", null);
            }
        }
    }
}
