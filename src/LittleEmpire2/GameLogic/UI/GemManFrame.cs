/*
 * A modal frame with one bound message, GemManCloseBtn, which closes the frame by its own id.
 */
namespace LittleEmpire2.GameLogic.UI
{

    public class GemManFrame : GUIFrame
    {
        public GemManFrame(int id) : base(id)
        {
            this.isModal = true;
        }

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(Base.Util.SysUtil.StringToHash("GemManCloseBtn"), new GUIMsgMgr.GUIMsgHandler(this.OnCloseBtn));
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(Base.Util.SysUtil.StringToHash("GemManCloseBtn"), new GUIMsgMgr.GUIMsgHandler(this.OnCloseBtn));
        }

        

        /// <summary>
        /// Closes through base.id rather than a fixed GameFrameID, passing false as the second
        /// DeActive argument.
        /// </summary>
        private void OnCloseBtn(GUIMsg msg)
        {
            App.Game.GUIFrameMgr.DeActive(base.id, false);
        }
       
    }
}
