/*
 * Holds one mail entry's ID, bit-flag word, title and content keys with their parameter lists,
 * category and type, and converts it to and from a string-keyed dictionary for JSON storage.
 * ToJsonObject and FromJsonObject use the same ten keys and store both enums as ints. The Is*
 * properties each read a single bit of Flag.
 */
namespace LittleEmpire2.GameLogic.Storage.Data.Mail.v0
{
    using System;
    using System.Collections.Generic;
    using Assets.Scripts.Base.Util;

    public class BaseItem : IJsonItem
    {
        /// <summary>
        /// Parameter lists start out empty rather than null.
        /// </summary>
        public BaseItem()
        {
            this.TitleParameters = new List<string>();
            this.ContentParameters = new List<string>();
        }

        public BaseItem(long ID, long flag) : this()
        {
            this.ID = ID;
            this.Flag = flag;
        }

        public long ID { get; set; }

        public long Flag { get; set; }

        public string TitleID { get; set; }

        public string ContentID { get; set; }

        public MailCategory Category { get; set; }

        public MailType Type { get; set; }

        public List<string> TitleParameters { get; set; }

        public List<string> ContentParameters { get; set; }

        public int TitleSeperateIndex { get; set; }

        public int ContentSeperateIndex { get; set; }

        public virtual object ToJsonObject()
        {
            return new Dictionary<string, object>
            {
                    { "ID", this.ID },
                    { "Flag", this.Flag },
                    { "TitleID", this.TitleID },
                    { "ContentID", this.ContentID },
                    { "TitleParameters", this.TitleParameters },
                    { "TitleSeperateIndex", this.TitleSeperateIndex },
                    { "ContentParameters", this.ContentParameters },
                    { "ContentSeperateIndex", this.ContentSeperateIndex },
                    { "Category", (int)this.Category },
                    { "Type", (int)this.Type },
                };
        }

        public virtual void FromJsonObject(object obj)
        {
            // Throws InvalidCastException if obj is not a Dictionary<string, object>.
            Dictionary<string, object> fields = (Dictionary<string, object>)obj;

            this.ID = JSONUtils.TryGetLong(fields, "ID");
            this.Flag = JSONUtils.TryGetLong(fields, "Flag");
            this.TitleID = JSONUtils.TryGet<string>(fields, "TitleID");
            this.ContentID = JSONUtils.TryGet<string>(fields, "ContentID");
            // Elements that are not strings become null through the as cast.
            this.TitleParameters = JSONUtils.TryGet<List<object>>(fields, "TitleParameters").ConvertAll<string>(delegate(object e) { return e as string; });
            this.TitleSeperateIndex = JSONUtils.TryGet<int>(fields, "TitleSeperateIndex");
            this.ContentParameters = JSONUtils.TryGet<List<object>>(fields, "ContentParameters").ConvertAll<string>(delegate(object e) { return e as string; });
            this.ContentSeperateIndex = JSONUtils.TryGet<int>(fields, "ContentSeperateIndex");
            this.Category = (MailCategory)JSONUtils.TryGet<int>(fields, "Category");
            this.Type = (MailType)JSONUtils.TryGet<int>(fields, "Type");
        }

        public bool IsFavorite
        {
            // Bit value 2 of Flag. For example, Flag 10 (8 + 2) reads as favorite and read, but
            // not removed.
            get { return (this.Flag & 2L) != 0; }
        }

        public bool IsRemovedFromSourceFolder
        {
            get { return (this.Flag & 4L) != 0; }
        }

        public bool IsRead
        {
            get { return (this.Flag & 8L) != 0; }
        }
    }
}
