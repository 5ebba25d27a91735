/*
 * A modal frame bound to a single message, GemDecomposeCloseBtn, which closes the frame by its own
 * id.
 */
namespace LittleEmpire2.GameLogic.UI.LogicFrame
{

    public class GemDecomposeFrame : GUIFrame
    {
        public GemDecomposeFrame(int id) : base(id)
        {
            this.isModal = true;
        }

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(Base.Util.SysUtil.StringToHash("GemDecomposeCloseBtn"), new GUIMsgMgr.GUIMsgHandler(this.OnCloseBtn));
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(Base.Util.SysUtil.StringToHash("GemDecomposeCloseBtn"), new GUIMsgMgr.GUIMsgHandler(this.OnCloseBtn));
        }

        

        /// <summary>
        /// Closes through base.id, so no fixed GameFrameID is needed; false is passed as the second
        /// DeActive argument.
        /// </summary>
        private void OnCloseBtn(GUIMsg msg)
        {
            App.Game.GUIFrameMgr.DeActive(base.id, false);
        }

    }
}
