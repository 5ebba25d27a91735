/*
 * Opens a modal artifact synthesis view whose wrapper initialises the UI on activation. On
 * deactivation it clears the wrapper's static quality filter and re-initialises the loot frame if
 * that frame is still open. The static Instance lets outside code call CacheStack, which forwards
 * to the wrapper component on the frame's root. It also registers a handler for the hashed
 * "XMessage" message.
 */
using UnityEngine;

using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;

namespace LittleEmpire2.GameLogic.UI
{
    class ArtifactSynthesisFrame: GUIFrame
    {
        public static ArtifactSynthesisFrame Instance = null;

        public ArtifactSynthesisFrame(int id)
            : base(id)
        {
            Instance = this;
            isModal = true;
        }

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(LittleEmpire2.Base.Util.SysUtil.StringToHash("XMessage"), HandleXMessage);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(LittleEmpire2.Base.Util.SysUtil.StringToHash("XMessage"), HandleXMessage);
        }

        void HandleXMessage(GUIMsg msg)
        {
            XGUIMsg xMsg = msg as XGUIMsg;
            if (xMsg == null) return;
        }

        public override void Active()
        {
            base.Active();
            CallWapperFunction("InitUI", null);
        }

        public override void DeActive()
        {
            base.DeActive();

            // The filter is static on the wrapper, so without this reset the next opening would
            // start with the previous quality filter still applied.
            ArtifactSynthesisFrameWrapper.currentQualityFilter = 0;

            // The loot frame is only re-initialised when it is active, so a closed loot frame is
            // not touched.
            if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.LootFrame))
            {
                LootFrame.Instance.CallWapperFunction("InitUI", null);
            }
        }

        public void CacheStack()
        {
            // Before the frame has a root object, CacheStack does nothing.
            if (null != Root)
            {
                ArtifactSynthesisFrameWrapper wrapper = Root.GetComponent<ArtifactSynthesisFrameWrapper>();
                wrapper.CacheGidStack();
            }
        }
    }
}
