/*
 * Keeps a single mail draft, keyed by a from/to ID pair, both in memory and in MailDraft.cson
 * under the storage root. The lazily created instance reads the file once and falls back to an
 * empty draft if reading fails. StoreMail and ClearCache overwrite that one draft and save it
 * straight away, and TryLoadMail returns it only for a matching ID pair.
 */
namespace LittleEmpire2.GameLogic.Storage.Data.Mail.v0
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Assets.Scripts.Base.Util;

    using Path = System.IO.Path;

    public class MailCacheManager
    {
        private static MailCacheManager instance;
        private MailCacheItem cacheItem;

        private MailCacheManager()
        {
            this.cacheItem = new MailCacheItem(0, 0, string.Empty, string.Empty);

            string path = this.GetMailCachePath();
            if (File.Exists(path))
            {
                try
                {
                    object jsonObject = JSONUtils.Load(path);
                    this.cacheItem.FromJsonObject(jsonObject);
                }
                catch (Exception)
                {
                    // A file that fails to load or parse is replaced in memory by an empty draft;
                    // the file on disk stays as it is until the next save.
                    this.cacheItem = new MailCacheItem(0, 0, string.Empty, string.Empty);
                }
            }
        }

        public static MailCacheManager Instance
        {
            get
            {
                // The instance is created on first access, which is also when the draft file is
                // read.
                if (instance == null)
                {
                    instance = new MailCacheManager();
                }
                return instance;
            }
        }

        public void ClearCache()
        {
            // After clearing, TryLoadMail(0, 0) returns the emptied draft.
            this.cacheItem.FromID = 0;
            this.cacheItem.ToID = 0;
            this.cacheItem.Title = string.Empty;
            this.cacheItem.Content = string.Empty;

            this.Save();
        }

        public class MailCacheItem : IJsonItem
        {
            public long FromID;
            public long ToID;

            public string Title;
            public string Content;

            public MailCacheItem(long fromID, long toID, string title, string content)
            {
                this.FromID = fromID;
                this.ToID = toID;
                this.Title = title;
                this.Content = content;
            }

            public object ToJsonObject()
            {
                return new Dictionary<string, object>()
                    {
                        { "FromID", this.FromID },
                        { "ToID", this.ToID },
                        { "Title", this.Title },
                        { "Content", this.Content },
                    };
            }

            public void FromJsonObject(object obj)
            {
                Dictionary<string, object> fields = (Dictionary<string, object>)obj;

                this.FromID = JSONUtils.TryGetLong(fields, "FromID");
                this.ToID = JSONUtils.TryGetLong(fields, "ToID");
                this.Title = JSONUtils.TryGet<string>(fields, "Title");
                this.Content = JSONUtils.TryGet<string>(fields, "Content");
            }
        }

        private string GetMailCachePath()
        {
            return Path.Combine(StorageConfig.Instance.RootPath, "MailDraft.cson");
        }

        public void StoreMail(long fromID, long toID, string title, string content)
        {
            // Storing a draft for a new ID pair replaces the previous draft.
            this.cacheItem.FromID = fromID;
            this.cacheItem.ToID = toID;
            this.cacheItem.Title = title;
            this.cacheItem.Content = content;
            this.Save();
        }

        private void Save()
        {
            try
            {
                JSONUtils.Save(this.cacheItem.ToJsonObject(), this.GetMailCachePath());
            }
            catch (Exception)
            {
                // Save failures are only logged, so memory can hold a draft that the file does
                // not.
                Logger.LogWarning("Failed to store cached mail data to local storage.");
            }
        }

        public MailCacheItem TryLoadMail(long fromID, long toID)
        {
            // Returns the cached instance itself, so changing its fields alters the cache without
            // saving it.
            return (fromID == this.cacheItem.FromID && toID == this.cacheItem.ToID) ? this.cacheItem : null;
        }
    }
}
