/*
 * Modal registration dialog that handles three view messages. Registering caches the entered
 * account and password, then branches on the last logged-in account. If that account has finished
 * registration, a new user is created through a server-list request. Otherwise its registration is
 * completed with its stored password and id. The agreement message collects numbered multilanguage
 * entries into dialog pages and shows them through the server notice frame. Closing only
 * deactivates this frame.
 */
using UnityEngine;
using LittleEmpire2.Base.Util;
using System.Collections.Generic;
using view;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgHandle;
using LittleEmpire2.GameLogic.HttpMsgSender;

namespace LittleEmpire2.GameLogic.UI
{
    /// <summary>
    /// 【GUI窗口】直接登录，注册窗口
    /// </summary>
    class AccountRegisterFrame : GUIFrame
    {
        public AccountRegisterFrame(int id)
            : base(id)
        {
            Instance = this;
            isModal = true;
            needBlurScene = true;
        }

        public static AccountRegisterFrame Instance = null;

        internal override void RegisterHandlers(GUIMsgMgr msgMgr)
        {
            base.RegisterHandlers(msgMgr);
            msgMgr.RegisterHandler(SysUtil.StringToHash("RegisterAccount"), HandleRegisterAccount);
            msgMgr.RegisterHandler(SysUtil.StringToHash("CloseRegisterAccount"), HandleCloseRegisterAccount);
            msgMgr.RegisterHandler(SysUtil.StringToHash("UserAgreeMsg"), HandleUserAgreeMsg);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr msgMgr)
        {
            base.UnRegisterHandlers(msgMgr);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("RegisterAccount"), HandleRegisterAccount);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("CloseRegisterAccount"), HandleCloseRegisterAccount);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("UserAgreeMsg"), HandleUserAgreeMsg);
        }

        /// <summary>
        /// Builds the text key for one agreement page, e.g. index 3 gives "agreement_3".
        /// </summary>
        private static string GetAgreementStringID(int index)
        {
            return "agreement_" + index;
        }

        private void HandleUserAgreeMsg(GUIMsg msg)
        {
            List<PBViewNotification> dialogList = new List<PBViewNotification>();

            // The loop has no upper bound. It stops at the first index whose key is missing or,
            // from index 2 on, whose text is empty. For example, if agreement_1 and agreement_2
            // exist and agreement_3 does not, two pages are shown. Page 1 is added even when its
            // text is empty.
            for (int i = 1; ; ++i)
            {
                string stringID = GetAgreementStringID(i);
                if (!MultilanguageMgr.ContainsID(stringID))
                    break;

                if (i > 1 && string.IsNullOrEmpty(MultilanguageMgr.GetMutiText(stringID)))
                    break;

                PBViewNotification item = new PBViewNotification();
                // Only the first page gets a title, taken from the "text_315" entry. Every later
                // page has an empty title.
                item.title = i == 1 ? MultilanguageMgr.GetMutiText("text_315") : string.Empty;
                item.content = MultilanguageMgr.GetMutiText(stringID);

                dialogList.Add(item);
            }

            // If agreement_1 is missing, the list is empty and is still passed to the dialog.
            ServerNoticeFrame.Instance.ShowDescriptionDialog(dialogList);
        }

        private void HandleRegisterAccount(GUIMsg guiMsg)
        {
            AccountLoginMsg msg = guiMsg as AccountLoginMsg;
            if (msg == null)
            {
                return;
            }

            DataSysLocalAccount account = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_LOCAL_ACCOUNT) as DataSysLocalAccount;
            // The last logged-in account decides which request is sent. Without one, only an error
            // is logged, although the entered credentials have already been cached.
            view.PBViewUserAccount user = account.GetLastLoginUserAccount();

            account.LoginCachedEmail = msg.account;
            account.LoginCachedPassword = msg.password;

            if (user != null)
            {
                if (user.reg_finished)
                {
                    // The login handler's static flag is raised before the new-user server-list
                    // request goes out with the entered credentials.
                    Http_Login_Handle.needResetAccountPasswordForRegister = true;
                    HttpMsgSender.Http_Login_Sender.SendCreateNewUserGetServerListRequest(msg.account, msg.password);
                }
                else
                {
                    // For an unfinished registration, the account's existing password and id are
                    // sent along with the new credentials.
                    Http_Login_Sender.SendCompleteRegisterRequest(msg.account, msg.password, user.password, user.id);
                }

            }
            else
            {
                Debug.LogError("can't find last logined account!!!!");
            }
        }

        private void HandleCloseRegisterAccount(GUIMsg msg)
        {
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.AccountRegisterFrame);
        }
    }
}
