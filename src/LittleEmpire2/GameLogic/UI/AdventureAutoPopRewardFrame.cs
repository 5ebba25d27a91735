/*
 * Modal adventure reward popup that does not blur the scene. ShowPanel stores an instance id and a
 * fetch level and activates the frame. Active then passes both to the wrapper, fetch level first.
 * Screen taps and the Android back button are both forwarded to the wrapper's OnScreenTap.
 */
using LittleEmpire2.Base.Util;

namespace LittleEmpire2.GameLogic.UI
{
    public class AdventureAutoPopRewardFrame : GUIFrame
    {
        private int instanceID;
        private int fetchLevel;

        public AdventureAutoPopRewardFrame(int id) : base(id)
        {
            Instance = this;
            isModal = true;
            needBlurScene = false;
        }

        public static AdventureAutoPopRewardFrame Instance = null;
        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(SysUtil.StringToHash("OnScreenTap"), OnScreenTap);
        }
        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(SysUtil.StringToHash("OnScreenTap"), OnScreenTap);
        }

        public override bool OnAndroidBackButton()
        {
            // Back behaves like a tap. It passes a null message, which OnScreenTap never reads.
            OnScreenTap(null);
            return true;
        }

        public void ShowPanel(int instanceID, int fetchLevel)
        {
            this.fetchLevel = fetchLevel;
            this.instanceID = instanceID;
            App.Game.GUIFrameMgr.Active(ID);
        }

        public override void Active()
        {
            base.Active();
            CallWapperFunction("SetFetchLevel", fetchLevel);
            CallWapperFunction("SetData", instanceID);
        }
        private void OnScreenTap(GUIMsg msg)
        {
            CallWapperFunction("OnScreenTap");
        }
    }
}
