/*
 * Shows one system mail in a modal frame and handles its close, remove, favorite and
 * claim-attachment buttons. Item must be assigned before the frame is activated, because Active
 * hands it to the view and every button handler reads it. Removal first opens the shared
 * CommonDialogFrame. Its confirm callback then sends either an unset-favorite request or a delete
 * request, and each server callback raises MailController's change event and closes this frame.
 * Claiming an attachment is rate-limited through lastGetAttachTime, and a success opens
 * ReceiveRewardFrame filled from the mail's own attachment list.
 */
using LittleEmpire2.Base;
using LittleEmpire2.Base.Sound;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.Controller;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.Storage.Data.Mail.v0;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace LittleEmpire2.GameLogic.UI.LogicFrame
{
    public class SysMailContentFrame : GUIFrame
    {
        /// <summary>
        /// 两次获取附件的最小间隔
        /// </summary>
        private const float MinGetAttachmentDuration = 2.0f;
        /// <summary>
        /// 当前邮件条目
        /// </summary>
        public MailItem Item;
        /// <summary>
        /// 是否来自收藏夹列表
        /// </summary>
        public bool IsFromFavoriteList;
        /// <summary>
        /// 上次一次获取附件的时间
        /// </summary>
        private float lastGetAttachTime;

        public SysMailContentFrame(int id)
            : base(id)
        {
            // Modal, so the mail content blocks input to frames underneath while shown.
            this.isModal = true;
        }

        #region GUIFrame Members

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            // Handlers are keyed by the hashed message name; UnRegisterHandlers removes the same
            // four pairs before calling the base, the reverse of the order used here.
            mgr.RegisterHandler(SysUtil.StringToHash("OnSMUICloseBtn"), OnUICloseBtn);
            mgr.RegisterHandler(SysUtil.StringToHash("OnSMUIRemoveBtn"), OnUIRemoveBtn);
            mgr.RegisterHandler(SysUtil.StringToHash("OnSMUIFavoriteBtn"), OnUIFavoriteBtn);
            mgr.RegisterHandler(SysUtil.StringToHash("OnSMUIGetAttachmentBtn"), OnUIGetAttachmentBtn);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            mgr.UnRegisterHandler(SysUtil.StringToHash("OnSMUICloseBtn"), OnUICloseBtn);
            mgr.UnRegisterHandler(SysUtil.StringToHash("OnSMUIRemoveBtn"), OnUIRemoveBtn);
            mgr.UnRegisterHandler(SysUtil.StringToHash("OnSMUIFavoriteBtn"), OnUIFavoriteBtn);
            mgr.UnRegisterHandler(SysUtil.StringToHash("OnSMUIGetAttachmentBtn"), OnUIGetAttachmentBtn);

            base.UnRegisterHandlers(mgr);
        }

        public override void Active()
        {
            base.Active();
            // SetData pushes the mail to the view; with a null Item the view is not filled.
            if (Item != null) CallWapperFunction("SetData", Item);
        }

        #endregion

        #region event handlers

        private void OnUICloseBtn(GUIMsg msg)
        {
            App.Game.GUIFrameMgr.DeActive(this.id, false);
        }

        private void OnUIRemoveBtn(GUIMsg msg)
        {
            // CommonDialogFrame is a shared singleton, so these text and label fields overwrite
            // whatever the previous caller set and must be assigned before Active.
            CommonDialogFrame.Instance.ShowText = MultilanguageMgr.GetMutiText("text_621");
            CommonDialogFrame.Instance.BtnLabel3 = MultilanguageMgr.GetMutiText("text_13");
            CommonDialogFrame.Instance.NormalShow = true;
            App.Game.GUIFrameMgr.Active((int)GameFrameID.CommonDialogFrame);
            // Only one subscription is kept on the shared dialog; the dialog drops it when it closes.
            CommonDialogFrame.Instance.OnDialogConfirm -= OnConfirmRemoval;
            CommonDialogFrame.Instance.OnDialogConfirm += OnConfirmRemoval;
        }

        /// <summary>
        /// Called by the dialog with the player's choice; the dialog is closed at the end in both
        /// branches.
        /// </summary>
        private void OnConfirmRemoval(bool confirm)
        {
            if (confirm)
            {
                // Delete the mail on server.
                Logger.Log("Mail removal confirmed.");
                var mailIDList = new List<long>();
                mailIDList.Add(Item.ID);
                // A mail already gone from its source folder, or opened from the favorites list,
                // only loses its favorite flag; any other mail is deleted on the server.
                if (Item.IsRemovedFromSourceFolder || IsFromFavoriteList)
                {
                    // Remove only from favorite list when this mail is not in normal mail list,
                    // or it is shown in the favorite list.
                    HttpMailSender.SendSetFavoriteRequest(mailIDList, false, msg =>
                    {
                        // The content frame closes whether or not a response arrived, but the
                        // change event is raised only on a non-null response.
                        if (msg != null)
                        {
                            Logger.Log(string.Format("Mail #{0} unset favorite response callback invoked.", Item.ID));
                            MailController.Instance.TriggerChangeEvent();
                        }
                        App.Game.GUIFrameMgr.DeActive((int)GameFrameID.SysMailContentFrame, false);
                    });
                }
                else
                {
                    HttpMailSender.SendMailDeleteRequest(mailIDList, msg =>
                    {
                        if (msg != null)
                        {
                            Logger.Log(string.Format("Mail #{0} remove response callback invoked.", Item.ID));
                            MailController.Instance.TriggerChangeEvent();
                        }
                        App.Game.GUIFrameMgr.DeActive((int)GameFrameID.SysMailContentFrame, false);
                    });
                }
            }
            else
            {
                // Cancel
                Logger.Log("Mail removal canceled.");
            }
            // The dialog closes right away, before any server response; the content frame closes
            // later inside the request callbacks.
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.CommonDialogFrame, false);
        }


        private void OnUIFavoriteBtn(GUIMsg msg)
        {
            // Only a non-favorite mail reacts to this button, and it skips the confirmation dialog
            // by calling OnConfirmFavorite(true) directly.
            if (!Item.IsFavorite)
            {
                OnConfirmFavorite(true);
            }
        }

        private void OnConfirmFavorite(bool confirm)
        {
            if (confirm)
            {
                // On the path from OnUIFavoriteBtn, IsFavorite is false, so this sends true.
                HttpMailSender.SendSetFavoriteRequest(new List<long> { Item.ID }, !Item.IsFavorite, msg =>
                    {
                        if (msg != null)
                        {
                            Logger.Log(string.Format("Mail #{0} set favorite response callback invoked.", Item.ID));
                            MailController.Instance.TriggerChangeEvent();
                            UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_870"), 0);
                            // On success the frame stays open and only redraws; a null response
                            // changes nothing on screen.
                            CallWapperFunction("RefreshUI", null);
                        }
                        
                    });
            }
            else
            {
                // Cancel
                Logger.Log("Mail set/unset favorite canceled.");
            }
            // Runs even when no dialog was opened, as on the path from OnUIFavoriteBtn.
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.CommonDialogFrame, false);
        }

        private void OnUIGetAttachmentBtn(GUIMsg msg)
        {
            // Example: last accepted tap at 10.0 s, a tap at 11.5 s gives 1.5, not above 2, and is
            // ignored; a tap at 12.5 s is accepted.
            if (Time.time - lastGetAttachTime > MinGetAttachmentDuration)
            {
                // The timestamp is stored before the attachment check, so a tap on a mail without
                // attachments also starts the cooldown.
                lastGetAttachTime = Time.time;
                if (Item.HasAttachment)
                {
                    HttpMailSender.SendGetPropertyRequest(Item.ID, respMsg =>
                        {
                            if (respMsg != null)
                            {
                                // The mail frame closes and the lists are notified before the
                                // reward frame is filled and shown.
                                App.Game.GUIFrameMgr.DeActive((int)GameFrameID.SysMailContentFrame, false);
                                MailController.Instance.TriggerChangeEvent();

                                ReceiveRewardFrame rewardFrame = (ReceiveRewardFrame)App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.ReceiveRewardFrame);
                                // Rewards come from the locally held Item.Attachments, not from
                                // the response, and must be set before ReceiveRewardFrame is
                                // activated.
                                rewardFrame.Rewards = Item.Attachments.Select(e => e.ToViewReward()).ToList();
                                App.Game.GUIFrameMgr.Active((int)GameFrameID.ReceiveRewardFrame);
                                App.SoundMgr.Play(AudioResources.reward);
                            }
                        });
                }
                else
                {
                    // Toast for a mail that has no attachment to claim.
                    UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_646"),0);
                   
                }
            }

        }
        #endregion
    }

}
