/*
 * Shows one system mail with its sender, title, date, body, favourite state and a grid of
 * attachment entries, then resizes the content area to suit what is shown below the text. SetData
 * stores the mail and RefreshUI starts SetDataCoroutine. The coroutine removes old attachment
 * entries, waits a frame, fills the labels, builds one entry per attachment from a template, and
 * picks one of two layouts from the parallel settings arrays. Awake may take its references from
 * an XDataSysMailContentWrapper and clears the text labels.
 */
using System.Collections;
using System.Collections.Generic;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.UI.FrameAssistantScript.Mail;
using UnityEngine;

namespace LittleEmpire2.GameLogic.UI.GUIWapper
{
    using LittleEmpire2.GameLogic.Storage.Data.Mail.v0;

    public class SysMailContentWrapper : MonoBehaviour
    {
        public UILabel TitleLabel;
        public UILabel FromLabel;
        public UILabel DateLabel;
        public UILabel ContentLabel;
        public UILabel AttachmentStatusMsgLabel;
        public UISprite FavoriteIcon;

        public GameObject AttachmentItemObj;
        public GameObject AttachmentGrid;
        public GameObject AttachmentView;

        public UIPanel ContentPanel;
        public UISprite ContentFrame;

        /// <summary>
        /// Set by SetData and read by the coroutine, so it must be set before RefreshUI is called
        /// directly.
        /// </summary>
        private MailItem mailItem;

        /// <summary>
        /// Parallel two-entry layout tables indexed by resIndex: entry 0 is the compact content
        /// area used when attachments or the status message take space, and entry 1 is the taller
        /// area used when nothing is shown below the text.
        /// </summary>
        private readonly float[] PanelCenterYSettings = new[] { -50f, -8f };
        private readonly float[] PanelSizeYSettings = new[] { 214f, 298f };
        private readonly float[] ContentFrameYSettings = new[] { -54f, -11f };
        private readonly int[] ContentFrameSizeYSettings = new[] { 216, 303 };
        private readonly float[] ContentLabelYSettings = new[] { 42f, 130f };

        void Awake()
        {
            // When present, its fields replace the serialized references and its enabled flag is
            // copied.
            XDataSysMailContentWrapper mContentXLuaData = GetComponent<XDataSysMailContentWrapper>();
            if (mContentXLuaData != null)
            {
                enabled = mContentXLuaData.enabled;
                this.TitleLabel = mContentXLuaData.TitleLabel;
                this.FromLabel = mContentXLuaData.FromLabel;
                this.DateLabel = mContentXLuaData.DateLabel;
                this.ContentLabel = mContentXLuaData.ContentLabel;
                this.AttachmentStatusMsgLabel = mContentXLuaData.AttachmentStatusMsgLabel;
                this.FavoriteIcon = mContentXLuaData.FavoriteIcon;
                this.AttachmentItemObj = mContentXLuaData.AttachmentItemObj;
                this.AttachmentGrid = mContentXLuaData.AttachmentGrid;
                this.AttachmentView = mContentXLuaData.AttachmentView;
                this.ContentPanel = mContentXLuaData.ContentPanel;
                this.ContentFrame = mContentXLuaData.ContentFrame;
            }
            // Labels start blank so nothing stale shows before SetData runs.
            TitleLabel.text = string.Empty;
            FromLabel.text = string.Empty;
            DateLabel.text = string.Empty;
            ContentLabel.text = string.Empty;
        }

        public IEnumerator SetDataCoroutine()
        {
            int resIndex;
            // FindObjectsOfType returns active AttachmentItem components across the whole scene,
            // not only those under this grid.
            var attachmentItemObjs = FindObjectsOfType<AttachmentItem>();
            for (int i = 0; i < attachmentItemObjs.Length; i++)
            {
                // Destroy takes effect only at the end of the frame, so each entry is detached
                // first to remove it from the grid at once.
                attachmentItemObjs[i].transform.parent = null;
                Destroy(attachmentItemObjs[i].gameObject);
            }

            // Waits one frame so the destroyed entries are gone before new ones are created.
            yield return new WaitForSeconds(0);

            TitleLabel.text = this.mailItem.DisplayTitle;
            // A sender ID of -1 shows a fixed localized sender name instead of the stored sender.
            FromLabel.text = (this.mailItem.SenderID == -1) ? MultilanguageMgr.GetMutiText("text_499") : this.mailItem.Sender;
            DateLabel.text = SysUtil.ToStandardDateTimeString(this.mailItem.SendTime);
            ContentLabel.text = this.mailItem.DisplayContent.DecodeSlashChar();
            // A favourite mail shows its icon at half alpha.
            this.FavoriteIcon.alpha = this.mailItem.IsFavorite ? 0.5f : 1f;
            if (this.mailItem.HasAttachment)
            {
                resIndex = 0;
                this.AttachmentView.SetActive(true);
                this.AttachmentStatusMsgLabel.gameObject.SetActive(false);
                foreach (MailItem.AttachmentItemStruct attachmentItemStruct in this.mailItem.Attachments)
                {
                    // Each attachment clones the template, reparents it under the grid and resets
                    // its scale and position so the UIGrid can lay it out.
                    GameObject targetObj = Instantiate(AttachmentItemObj, AttachmentItemObj.transform.localPosition, AttachmentItemObj.transform.localRotation) as GameObject;
                    targetObj.transform.parent = AttachmentGrid.transform;
                    targetObj.transform.localScale = Vector3.one;
                    targetObj.transform.localPosition = Vector3.zero;

                    AttachmentItem script = targetObj.GetComponent<AttachmentItem>();
                    // The clone gets an AttachmentItem if the template lacked one, so the cleanup
                    // above finds it on the next refresh.
                    if (script == null)
                    {
                        script = targetObj.AddComponent<AttachmentItem>();
                    }
                    script.SetAttachmentData(attachmentItemStruct);
                    targetObj.SetActive(true);
                    // Marks the clone's sprite as changed so it is redrawn after activation.
                    targetObj.GetComponent<UISprite>().MarkAsChanged();
                }
            }
            else
            {
                // Attachments listed while HasAttachment is false show the taken message and keep
                // the compact layout; for example, 2 listed gives resIndex 0, and an empty list
                // gives resIndex 1 with the message hidden.
                bool hasVerifyStatusMsg = this.mailItem.Attachments.Count > 0;
                resIndex = hasVerifyStatusMsg ? 0 : 1;
                this.AttachmentView.SetActive(false);
                this.AttachmentStatusMsgLabel.gameObject.SetActive(hasVerifyStatusMsg);
                this.AttachmentStatusMsgLabel.text = this.mailItem.Attachments.Count > 0
                    ? MultilanguageMgr.GetMutiText("mail_attachment_taken")
                    : string.Empty;
            }

            // Example: resIndex 1 sets a clip region 298 high centred at Y -8, a frame 303 high at
            // Y -11 and the text at Y 130; resIndex 0 uses 214, -50, 216, -54 and 42.
            ContentPanel.SetRect(ContentPanel.baseClipRegion.x, PanelCenterYSettings[resIndex], ContentPanel.baseClipRegion.z,
                PanelSizeYSettings[resIndex]);
            this.ContentFrame.transform.localPosition = new Vector3(this.ContentFrame.transform.localPosition.x, this.ContentFrameYSettings[resIndex], this.ContentFrame.transform.localPosition.z);
            this.ContentFrame.height = this.ContentFrameSizeYSettings[resIndex];
            this.ContentLabel.transform.localPosition = new Vector3(this.ContentLabel.transform.localPosition.x, this.ContentLabelYSettings[resIndex], this.ContentLabel.transform.localPosition.z);
            ContentPanel.SetDirty();
            // The grid repositions its new children, and the scroll view on the grid's parent
            // jumps back to its start.
            AttachmentGrid.GetComponent<UIGrid>().repositionNow = true;
            this.AttachmentGrid.transform.parent.gameObject.GetComponent<UIScrollView>().ResetPosition();
        }

        public void RefreshUI()
        {
            // Each call starts a new coroutine, so overlapping calls each clear and rebuild the
            // entries.
            StartCoroutine(SetDataCoroutine());
        }

        public void SetData(MailItem mailItem)
        {
            this.mailItem = mailItem;
            this.RefreshUI();
        }
    }
}
