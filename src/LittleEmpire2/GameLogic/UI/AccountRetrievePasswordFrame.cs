/*
 * Modal, scene-blurring password retrieval window whose handler and activation overrides only call
 * the base class. All of its behavior therefore comes from GUIFrame and the loaded view. The
 * constructor stores the frame in the static Instance.
 */
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using UnityEngine;
using view;
namespace LittleEmpire2.GameLogic.UI
{
    /// <summary>
    /// 账号找回密码窗口
    /// </summary>
    public class AccountRetrievePasswordFrame : GUIFrame
    {
        public AccountRetrievePasswordFrame(int id)
            : base(id)
        {
            Instance = this;
            isModal = true;
            needBlurScene = true;
        }

        public static AccountRetrievePasswordFrame Instance = null;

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
    }
}
