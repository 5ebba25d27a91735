/*
 * Shows a modal list, without scene blur, that the wrapper builds for TargetHeroID. Callers set
 * TargetHeroID and ShowOneTab before activation, since Active sends both to the wrapper. While the
 * frame is active, every Change raised by the user data system refreshes the list again. Active
 * subscribes to that event and DeActive removes the subscription, so the two must stay paired.
 */
using UnityEngine;
using LittleEmpire2.GameLogic.DataSystem;

namespace LittleEmpire2.GameLogic.UI
{
    public class ArtifactSingleList : GUIFrame
    {
        /// <summary>
        /// The constructor overwrites this with the latest instance, so outside code can reach the
        /// frame without going through the frame manager.
        /// </summary>
        public static ArtifactSingleList Instance = null;
        public long                     TargetHeroID;
        public bool                     ShowOneTab;

        public ArtifactSingleList(int id) : base(id)
        {
            Instance = this;
            isModal  = true;
            needBlurScene = false;
        }

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(LittleEmpire2.Base.Util.SysUtil.StringToHash("OnArtifactSingleCloseBtn"), OnArtifactSingleCloseBtn);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(LittleEmpire2.Base.Util.SysUtil.StringToHash("OnArtifactSingleCloseBtn"), OnArtifactSingleCloseBtn);
        }

        void OnArtifactSingleCloseBtn(GUIMsg msg)
        {
            App.Game.GUIFrameMgr.DeActive(ID); 
        }

        public override void Active()
        {
            base.Active();
            // Sent either way, so a list opened with one tab off gets its full tab set back.
            CallWapperFunction("SetShowOneTab", ShowOneTab);
            RefreshList();

            DataSysUser user = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
            // DeActive removes this same delegate; without that, each reopen would add another
            // listener and each user data change would refresh the list once per listener.
            user.Change += OnDataChange;
        }

        public override void DeActive()
        {
            base.DeActive();
            DataSysUser user = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
            user.Change -= OnDataChange;
        }

        void OnDataChange(DataSysUser userData)
        {
            // Skips the wrapper call if a Change arrives while the frame is not active.
            if(IsActive)
            {
                RefreshList();
            }
        }

        public void RefreshList()
        {
           // The list is always rebuilt for the current TargetHeroID, so changing that field takes
           // effect on the next refresh or activation.
           CallWapperFunction("RefreshList", TargetHeroID); 
        }
    }
}
