/*
 * Modal result frame with no scene blur. Active writes Text into the description label. When Title
 * is non-empty it also writes Title into the title label and into that label's child of the same
 * name. The close message deactivates the frame.
 */
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using UnityEngine;

namespace LittleEmpire2.GameLogic.UI
{
    class ExpandTerrainWinFrame : GUIFrame
    {
        public static ExpandTerrainWinFrame Instance = null;
        public string Text = string.Empty;
        public string Title = string.Empty;
        public ExpandTerrainWinFrame(int id)
            : base(id)
        {
            Instance = this;
            isModal = true;
            needBlurScene = false;
        }

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(SysUtil.StringToHash("ExpandTerrainCloseMsg"), HandleExpandTerrainCloseMsg);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(SysUtil.StringToHash("ExpandTerrainCloseMsg"), HandleExpandTerrainCloseMsg);
        }

        public override void Active()
        {
            base.Active();

            // Text must be set before activation, since it is copied into the label here.
            Transform descNode = root.transform.FindChild("Camera/Anchor/Panel/DescLabel");
            descNode.gameObject.GetComponent<UILabel>().text = Text;

            // An empty Title leaves the labels with whatever text they already hold.
            if (!string.IsNullOrEmpty(Title))
            {
                Transform titleNode = root.transform.FindChild("Camera/Anchor/Panel/i#text_155");
                titleNode.gameObject.GetComponent<UILabel>().text = Title;
                titleNode.FindChild("i#text_155").gameObject.GetComponent<UILabel>().text = Title;
            }
            
        }

        void HandleExpandTerrainCloseMsg(GUIMsg msg)
        {
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.ExpandTerrainWinFrame, false);
        }
    }
}
