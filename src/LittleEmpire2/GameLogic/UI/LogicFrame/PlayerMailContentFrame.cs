/*
 * Shows one received mail in a modal frame and turns its buttons into mail server requests. The
 * caller sets Item, and IsFromFavoriteList where it applies, before activation. Active hands Item
 * to the view, and every button handler reads Item again, so it must stay set while the frame is
 * open. Remove and block go through the shared CommonDialogFrame, whose confirm event calls back
 * into this class; favorite, reply and social act at once. Each server callback fires
 * MailController's change event when a response arrives, and removal closes this frame even when
 * no response arrives.
 */
using System;
using System.Collections.Generic;
using LittleEmpire2.GameLogic;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.Storage;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.Controller;
using Mail = LittleEmpire2.GameLogic.Storage.Data.Mail.v0;


namespace LittleEmpire2.GameLogic.UI.LogicFrame
{
    public class PlayerMailContentFrame : GUIFrame
    {
        // Public fields.
        public Mail.MailItem Item;
        /// <summary>
        /// Set by the opener when the mail was shown from the favorites list; it makes removal
        /// unset the favorite flag instead of sending a delete request.
        /// </summary>
        public Boolean IsFromFavoriteList;

        public PlayerMailContentFrame(int id) : base(id)
        {
            this.isModal = true;
        }

        #region Message Handlers
        /// <summary>
        /// Base handlers are registered first here and unregistered last in UnRegisterHandlers, so
        /// the two methods mirror each other. Each key is the hash of the message name the view
        /// sends.
        /// </summary>
        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);

            mgr.RegisterHandler(SysUtil.StringToHash("OnMailContentUICloseBtn"), OnUICloseBtn);
            mgr.RegisterHandler(SysUtil.StringToHash("OnUIRemoveBtn"), OnUIRemoveBtn);
            mgr.RegisterHandler(SysUtil.StringToHash("OnUIFavoriteBtn"), OnUIFavoriteBtn);
            mgr.RegisterHandler(SysUtil.StringToHash("OnUIReplyBtn"), OnUIReplyBtn);
            mgr.RegisterHandler(SysUtil.StringToHash("OnUIBlockBtn"), OnUIBlockBtn);

            mgr.RegisterHandler(SysUtil.StringToHash("OnUISocialBtn"), OnUISocialBtn);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            mgr.UnRegisterHandler(SysUtil.StringToHash("OnMailContentUICloseBtn"), OnUICloseBtn);
            mgr.UnRegisterHandler(SysUtil.StringToHash("OnUIRemoveBtn"), OnUIRemoveBtn);
            mgr.UnRegisterHandler(SysUtil.StringToHash("OnUIFavoriteBtn"), OnUIFavoriteBtn);
            mgr.UnRegisterHandler(SysUtil.StringToHash("OnUIReplyBtn"), OnUIReplyBtn);
            mgr.UnRegisterHandler(SysUtil.StringToHash("OnUIBlockBtn"), OnUIBlockBtn);
            mgr.UnRegisterHandler(SysUtil.StringToHash("OnUISocialBtn"), OnUISocialBtn);

            base.UnRegisterHandlers(mgr);
        }
        #endregion

        #region GUIFrame overrides
        public override void Active()
        {
            base.Active();

            if (Item != null)
            {
                // When Item is null, this call leaves the view unchanged.
                CallWapperFunction("SetData", Item);
            }
        }
        #endregion

        #region Callbacks
        public void OnUICloseBtn(GUIMsg message)
        {
            // Closes only this frame, by its own id; no request is sent.
            App.Game.GUIFrameMgr.DeActive(this.id);
        }

        public void OnUIRemoveBtn(GUIMsg message)
        {
            // Text and NormalShow are set on the singleton dialog before it is activated, so it
            // opens with this prompt.
            CommonDialogFrame.Instance.ShowText = MultilanguageMgr.GetMutiText("text_621"); // Common dialog frame;
            CommonDialogFrame.Instance.NormalShow = true; // Common dialog frame
            App.Game.GUIFrameMgr.Active((int)GameFrameID.CommonDialogFrame);
            // Only one handler is kept on the shared dialog event; the dialog drops it when it closes.
            CommonDialogFrame.Instance.OnDialogConfirm -= new DialogEventHandler(this.OnConfirmRemoval);
            CommonDialogFrame.Instance.OnDialogConfirm += new DialogEventHandler(this.OnConfirmRemoval); // Common dialog frame           
        }

        public void OnUIBlockBtn(GUIMsg message)
        {
            CommonDialogFrame.Instance.ShowText = MultilanguageMgr.GetMutiText("text_509") ; // Common dialog frame;
            CommonDialogFrame.Instance.NormalShow = true; // Common dialog frame
            App.Game.GUIFrameMgr.Active((int)GameFrameID.CommonDialogFrame);
            CommonDialogFrame.Instance.OnDialogConfirm += new DialogEventHandler(this.OnConfirmBlock); // Common dialog frame           
        }

        public void OnUISocialBtn(GUIMsg message)
        {            
            // Alliance mail is skipped; for any other type the sender is visited.
            if (Item.Type != Mail.MailType.AllianceNormal)
            {
                DataSysFriends dsFriend = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_FRIENDS) as DataSysFriends;
                if (dsFriend != null)
                {
                    // The visit type is stored only when the friends data system is found. The
                    // visit request goes out either way.
                    dsFriend.VisitType = dsFriend.GetOtherUserType(Item.SenderID);
                }
                HttpSocialSender.SendVisitUserRequset(Item.SenderID);
            }
        }

        private void OnConfirmRemoval(bool confirm)
        {
            if (confirm)
            {
                Logger.Log("Mail removal confirmed.");

                List<long> ids = new List<long>();
                ids.Add(Item.ID);

                // A mail already taken out of its source folder, or opened from the favorites
                // list, is removed by clearing its favorite flag (false) rather than by a delete
                // request.
                if (Item.IsRemovedFromSourceFolder == true || IsFromFavoriteList == true)
                {
                    HttpMailSender.SendSetFavoriteRequest(
                                        ids,
                                        false,
                                        delegate(rpc.PBBaseMessage msg) { 
                                            if (msg != null) {
                                                Logger.Log("Mail #" + Item.ID + " unset favorite response callback invoked.");

                                                MailController.Instance.TriggerChangeEvent();
                                            }

                                            // Runs whether or not a response arrived, so the
                                            // content frame closes even on a null message. The
                                            // change event fires only when msg is non-null.
                                            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.PlayerMailContentFrame);
                                        }
                                    );                      
                }
                else
                {
                    HttpMailSender.SendMailDeleteRequest(
                                        ids,
                                        delegate(rpc.PBBaseMessage msg) {
                                            if (msg != null) {
                                                Logger.Log("Mail #" + Item.ID + " remove response callback invoked.");

                                                MailController.Instance.TriggerChangeEvent();
                                            }

                                            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.PlayerMailContentFrame);
                                        }
                                    );
                }
            }
            else
            {
                Logger.Log("Mail removal canceled.");
            }

            // The confirm dialog closes straight away for both answers, before any server response
            // comes back.
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.CommonDialogFrame);
        }
        private void OnConfirmBlock(bool confirm)
        {
            if (confirm)
            {
            }
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.CommonDialogFrame);
        }

        public void OnUIFavoriteBtn(GUIMsg message)
        {
            // An already-favorited mail ignores the button; otherwise the favorite is set
            // directly, with no confirm dialog.
            if(!Item.IsFavorite)
                OnConfirmFavorite(true);
        }
        private void OnConfirmFavorite(bool confirm)
        {
            if (confirm)
            {
                // The new state is !Item.IsFavorite. Called from OnUIFavoriteBtn it is always
                // true, because that caller only runs when IsFavorite is false.
                HttpMailSender.SendSetFavoriteRequest(
                                    new List<long>() { Item.ID },
                                    !Item.IsFavorite,
                                    delegate(rpc.PBBaseMessage msg) {
                                        if (msg != null) {
                                            Logger.Log("Mail #" + Item.ID + " set favorite response callback invoked.");

                                            MailController.Instance.TriggerChangeEvent();
                                            UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_870"), 0.0f);
                                            // Unlike removal, success keeps this frame open and
                                            // asks the view to redraw itself.
                                            CallWapperFunction("RefreshUI");
                                        }
                                    }
                                );                
            }
            else
            {
                Logger.Log("Mail set/unset favorite canceled.");
            }

            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.CommonDialogFrame);
        }

        public void OnUIReplyBtn(GUIMsg message)
        {
            switch (Item.Type)
            {
                // The button does nothing for alliance mail.
                case Mail.MailType.AllianceNormal:
                    break;
                case Mail.MailType.ChikenRunInviteLetter:
                    // This is a direct cast, so a data system of another type throws
                    // InvalidCastException instead of yielding null. The sender id is cached on
                    // the shared chicken-run data system before the help request is sent.
                    DataSysChickenRun dsChickenRun = (DataSysChickenRun)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_CHICKEN_RUN);
                    dsChickenRun.CachedFriendIdForHelpEmbattle = Item.SenderID;
                    
                    // 发送好友救援请求
                    HttpChickenRunSender.SendChickenRunHelp(true, null, Item.ChickenID);
                    break;
                default:
                    // The compose frame is activated before its fields are set. IsAllianceMail =
                    // false and OriginMailItem = Item make it a player reply to this mail's
                    // sender.
                    App.Game.GUIFrameMgr.DeActive(this.id);
                    App.Game.GUIFrameMgr.Active((int)GameFrameID.MailComposeFrame);

                    MailComposeFrame frame = (MailComposeFrame)App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.MailComposeFrame);
                    Logger.Log("Setting Mail Item: " + Item.Sender);

                    frame.IsAllianceMail = false;
                    frame.OriginMailItem = Item;
                    break;
            }
        }
        #endregion
    }
}
