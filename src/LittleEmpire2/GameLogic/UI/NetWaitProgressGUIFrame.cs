/*
 * Modal wait frame with no blur and no show animation that carries a counter and an extra
 * description set by callers. Deactivating resets both, so each showing starts with a count of
 * zero and an empty description.
 */
namespace LittleEmpire2.GameLogic.UI
{
    public class NetWaitProgressGUIFrame : GUIFrame
    {
        /// <summary>
        /// DeActive resets this to 0; nothing else in this class changes it.
        /// </summary>
        public int ReferNumber = 0;
        public string addDesc = string.Empty;
        public NetWaitProgressGUIFrame(int id)
            : base(id)
        {
            Instance = this;
            isModal = true;
            needBlurScene = false;
            haveShowAnimation = false;
        }

        public static NetWaitProgressGUIFrame Instance = null;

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
        }
        
        public override void DeActive()
        {
            base.DeActive();
            ReferNumber = 0;
            addDesc = string.Empty;
        }
    }
}
