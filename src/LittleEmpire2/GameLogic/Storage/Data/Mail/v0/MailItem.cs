/*
 * Holds one mail's sender, title, body, send time and reward attachments, and converts it to and
 * from a string-keyed dictionary for storage. ToJsonObject writes the base item's entries first
 * and then its own keys. FromJsonObject reads the base entries, then its own keys, rebuilding each
 * attachment through AttachmentItemStruct.FromJsonObject. DisplayTitle and DisplayContent choose
 * between the stored Title and Content and localized text from TitleID and ContentID, depending on
 * the mail Type.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Base.Util;
using view;

namespace LittleEmpire2.GameLogic.Storage.Data.Mail.v0
{
    public class MailItem : BaseItem, IUpgradable
    {
        #region item definition

        /// <summary>
        /// One reward attached to a mail. The dictionary keys "Type", "Count" and "Level" written
        /// by ToJsonObject must match the ones FromJsonObject reads, or stored attachments reload
        /// as zeros.
        /// </summary>
        public struct AttachmentItemStruct : IJsonItem
        {            
            public int Type;
            public int Count;
            public int Level;
            
            /// <summary>
            /// Copies the three fields one to one into the view-layer reward object used for
            /// display.
            /// </summary>
            public view.PBViewReward ToViewReward()
            {
                return new view.PBViewReward()
                {
                    type = this.Type,
                    count = this.Count,
                    level = this.Level,
                };
            }

            public object ToJsonObject()
            {
                Dictionary<string, object> jsonObj = new Dictionary<string, object>();

                jsonObj["Type"] = Type;
                jsonObj["Count"] = Count;
                jsonObj["Level"] = Level;

                return jsonObj;
            }

            /// <summary>
            /// The cast requires obj to be a Dictionary&lt;string, object&gt;; any other type
            /// throws InvalidCastException before any field is set.
            /// </summary>
            public void FromJsonObject(object obj)
            {
                Dictionary<string, object> jsonObj = (Dictionary<string, object>)obj;

                Type = JSONUtils.TryGet<int>(jsonObj, "Type");
                Count = JSONUtils.TryGet<int>(jsonObj, "Count");
                Level = JSONUtils.TryGet<int>(jsonObj, "Level");
            }
        }
        #endregion
        
        /// <summary>
        /// Strings start empty rather than null and Attachments starts as an empty list, so the
        /// display properties and ToJsonObject can run before FromJsonObject. SenderID starts at
        /// -1, and SendTime starts at DateTime.MinValue, which stores as 0 ticks.
        /// </summary>
        public MailItem(long ID, long flag) : base(ID, flag)
        {
            SenderID = -1;
            Sender = string.Empty;
            Title = string.Empty;
            SendTime = default(DateTime);
            Content = string.Empty;
            Attachments = new List<AttachmentItemStruct>();
        }

        /// <summary>
        /// ID 0 and flag 0, so HasAttachment is false until the flag is set.
        /// </summary>
        public MailItem() : this(0, 0) {}

        /// <summary>
        /// The MailItem.Sender field represents the mail's writer, not the recipient.
        /// </summary>
        public string Sender { get; set; }

        /// <summary>
        /// Id of the sender
        /// </summary>
        public long SenderID { get; set; }

        /// <summary>
        /// Avatar id of the sender
        /// </summary>
        public int SenderAvatarID { get; set; }

        public string Title { get; set; }
        
        public long ChickenID { get; set; }
        
        public List<AttachmentItemStruct> Attachments { get; set; }

        /// <summary>
        /// Sent datetime of this mail
        /// </summary>
        public DateTime SendTime { get; set; }

        /// <summary>
        /// The main text of this mail
        /// </summary>
        public string Content { get; set; }
        
        /// <summary>
        /// Tests only bit 0 of Flag, not the Attachments list. For example, Flag 5 (binary 101)
        /// gives true and Flag 4 (binary 100) gives false.
        /// </summary>
        public bool HasAttachment
        {
            get { return (Flag & 1) != 0; }
        }

        public override object ToJsonObject()
        {
            Dictionary<string, object> jsonObj = (Dictionary<string, object>)base.ToJsonObject();

            jsonObj["Sender"] = Sender;
            jsonObj["SenderID"] = SenderID;
            jsonObj["SenderAvatarID"] = SenderAvatarID;
            jsonObj["Title"] = Title;
            // The list itself is placed in the dictionary; the elements' own ToJsonObject is not
            // called here.
            jsonObj["Attachments"] = Attachments;
            // Stored as a tick count. FromJsonObject rebuilds it with new DateTime(ticks), which
            // gives DateTimeKind.Unspecified whatever the original kind was.
            jsonObj["SendTime"] = SendTime.Ticks;
            jsonObj["Content"] = Content;
            jsonObj["ChickenID"] = ChickenID;

            return jsonObj;
        }

        public override void FromJsonObject(object obj)
        {
            // Base entries are read first from the same dictionary, so own keys must not reuse the
            // base item's key names.
            base.FromJsonObject(obj);

            Dictionary<string, object> jsonObj = (Dictionary<string, object>)obj;

            Sender = JSONUtils.TryGet<string>(jsonObj, "Sender");
            SenderID = JSONUtils.TryGetLong(jsonObj, "SenderID");
            SenderAvatarID = JSONUtils.TryGet<int>(jsonObj, "SenderAvatarID");
            Title = JSONUtils.TryGet<string>(jsonObj, "Title");
            // The stored array arrives as List<object>; each element is decoded into a fresh
            // struct, and the result replaces the Attachments list.
            Attachments = JSONUtils.TryGet<List<object>>(jsonObj, "Attachments").ConvertAll<AttachmentItemStruct>(e => {
                AttachmentItemStruct t = new AttachmentItemStruct();
                t.FromJsonObject(e);
                return t;
            });
            SendTime = new DateTime(JSONUtils.TryGetLong(jsonObj, "SendTime"));
            Content = JSONUtils.TryGet<string>(jsonObj, "Content");
            ChickenID = JSONUtils.TryGetLong(jsonObj, "ChickenID");
        }

        /// <summary>
        /// Returns Title unless TitleID is set and Type is one of the listed cases. Five types show
        /// the localized TitleID text directly. Pattern fills TitleID's template from
        /// TitleParameters, split at TitleSeperateIndex. Any other type keeps Title even when
        /// TitleID is set.
        /// </summary>
        public string DisplayTitle
        {
            get
            {
                string title = Title;
                if (!string.IsNullOrEmpty(TitleID))
                {
                    switch (Type)
                    {
                        case MailType.ArenaRankReward:
                        case MailType.ChikenRunInviteLetter:
                        case MailType.AllianceWarWin:
                        case MailType.AllianceWarDraw:
                        case MailType.AllianceWarBalance:
                            title = MultilanguageMgr.GetMutiText(TitleID);
                            break;
                        case MailType.Pattern:
                            title = MultilanguageMgr.Format(TitleID, TitleParameters.ToArray(), TitleSeperateIndex);
                            break;
                    }
                }
                return title;
            }
        }

        /// <summary>
        /// Returns Content unless ContentID is set and Type matches a case. Each case fills the
        /// localized template with a fixed number of ContentParameters, so a mail with fewer
        /// parameters than its case reads throws ArgumentOutOfRangeException.
        /// </summary>
        public string DisplayContent
        {
            get
            {
                string content = Content;
                if (!string.IsNullOrEmpty(ContentID))
                {
                    // Looked up whenever ContentID is set, even for Pattern, which formats through
                    // MultilanguageMgr.Format instead.
                    string contentTemplate = MultilanguageMgr.GetMutiText(ContentID);
                    switch (Type)
                    {
                        case MailType.Pattern:
                            content = MultilanguageMgr.Format(ContentID, ContentParameters.ToArray(), ContentSeperateIndex);
                            break;
                        case MailType.ChikenRunInviteLetter:
                            Logger.Log("chicken invitation content template: " + contentTemplate);
                            // Needs at least one ContentParameters entry to fill {0}.
                            content = string.Format(contentTemplate, ContentParameters[0]);
                            break;
                        case MailType.ArenaRankReward:
                            string arenaScore = "0";
                            string lastChange = "0";
                            // The first two parameters are always required; the score and change
                            // default to "0" unless four or more are present. For example,
                            // ["12","5"] fills {2} and {3} with "0" and "0", while
                            // ["12","5","980","-3"] fills them with "980" and "-3".
                            if (ContentParameters.Count >= 4)
                            {
                                arenaScore = ContentParameters[2];
                                lastChange = ContentParameters[3];
                            }
                            
                            content = string.Format(contentTemplate, ContentParameters[0], ContentParameters[1], arenaScore, lastChange);
                            break;
                        case MailType.AllianceWarWin:
                        case MailType.AllianceWarDraw:
                        case MailType.AllianceWarBalance:
                            contentTemplate = MultilanguageMgr.GetMutiText(ContentID);
                            // These three alliance war types read exactly two parameters into {0}
                            // and {1}.
                            content = string.Format(contentTemplate, ContentParameters[0], ContentParameters[1]);
                            break;
                    }
                }
                return content;
            }
        }

        public void InitFromPreviousVersion(object preObj)
        {
            
        }

        public override string ToString()
        {
            return string.Format("[MailItem] id: {0}, sender: {1}, title: {2}",
                this.ID,
                this.Sender,
                this.Title
                );
        }
    }
}
