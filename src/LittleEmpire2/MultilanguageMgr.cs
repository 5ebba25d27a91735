using System;
using System.Collections.Generic;
using System.IO;
using com.zenmera.ralrorex;
using config;
using UnityEngine;

namespace LittleEmpire2
{
    /// <summary>
    /// The texts of the current language, looked up by id. A language's base texts come from its
    /// base file (downloaded from the server into the language folder) or else from the asset in
    /// the package; both hold a PBConf whose strExtraConf lists every id with its value per
    /// language. The string-extra configs that the server sends later are laid over them.
    /// </summary>
    public static class MultilanguageMgr
    {
        /// <summary>
        /// The values are the language keys that the server and the l10nKey fields use. Auto is
        /// a setting only: it stands for the system's language, or the one the server picks.
        /// </summary>
        public enum LanguageID
        {
            Undefined = -1,
            Auto = 0,
            en_US = 1,
            fr = 2,
            ger = 3,
        }

        private const string LanguageSettingKey = "language_setting";
        private const string LanguageAssetFolder = "Language/";
        private const int AnyLanguageKey = (int)PBConfStringExtraConf.PBExtraL10n.ANY_L10N;

        private static ConfigSerializer configSerializer = new ConfigSerializer();
        private static Dictionary<string, string> texts = new Dictionary<string, string>();
        // Every extra list applied so far, in order, so a language switch can lay them over again.
        private static List<List<PBConfStringExtraConf>> extraConfs = new List<List<PBConfStringExtraConf>>();
        private static LanguageID currentLanguageID = LanguageID.Undefined;

        /// <summary>
        /// The language the texts are in; never Auto.
        /// </summary>
        public static LanguageID CurrentLanguageID
        {
            get
            {
                EnsureLoaded();
                return currentLanguageID;
            }
        }

        public static int CurrentLanguageIndex
        {
            get { return (int)CurrentLanguageID; }
        }

        /// <summary>
        /// The text of the id, or the id itself when the table has none.
        /// </summary>
        public static string GetMutiText(string id)
        {
            EnsureLoaded();
            if (id == null)
            {
                return string.Empty;
            }
            string text;
            if (texts.TryGetValue(id, out text))
            {
                return text;
            }
            return id;
        }

        public static bool ContainsID(string id)
        {
            EnsureLoaded();
            return id != null && texts.ContainsKey(id);
        }

        /// <summary>
        /// Fills the text of textId with parameters: those before separateIndex are text ids and
        /// are looked up, the rest are put in as they are.
        /// </summary>
        public static string Format(string textId, string[] parameters, int separateIndex)
        {
            object[] args = new object[parameters.Length];
            for (int i = 0; i < parameters.Length; i++)
            {
                args[i] = i < separateIndex ? GetMutiText(parameters[i]) : parameters[i];
            }
            return string.Format(GetMutiText(textId), args);
        }

        public static List<string> QueryIDsWithPrefix(string prefix)
        {
            EnsureLoaded();
            List<string> ids = new List<string>();
            foreach (string id in texts.Keys)
            {
                if (id.StartsWith(prefix, StringComparison.Ordinal))
                {
                    ids.Add(id);
                }
            }
            ids.Sort(StringComparer.Ordinal);
            return ids;
        }

        public static List<string> QueryIDsWithPrefixAndNonNullValue(string prefix)
        {
            List<string> ids = QueryIDsWithPrefix(prefix);
            ids.RemoveAll(id => string.IsNullOrEmpty(texts[id]));
            return ids;
        }

        /// <summary>
        /// The message of the current language, else the one for any language, else the first.
        /// </summary>
        public static string GetCurrentLanguageText(List<view.PBStringExtraConf.PBExtraMsg> msg)
        {
            if (msg == null || msg.Count == 0)
            {
                return string.Empty;
            }
            view.PBStringExtraConf.PBExtraMsg found = msg.Find(e => e.l10nKey == CurrentLanguageIndex);
            if (found == null)
            {
                found = msg.Find(e => e.l10nKey == AnyLanguageKey);
            }
            return (found ?? msg[0]).value;
        }

        /// <summary>
        /// The code that keyed entries of the configs use for the current language: the name of
        /// its LanguageID, e.g. "en_US".
        /// </summary>
        public static string GetCurMultilangStringCode()
        {
            return Enum.GetName(typeof(LanguageID), CurrentLanguageID);
        }

        public static string GetLanguageName(LanguageID id)
        {
            switch (id)
            {
                case LanguageID.en_US:
                    return "English";
                case LanguageID.fr:
                    return "Français";
                case LanguageID.ger:
                    return "Deutsch";
                case LanguageID.Auto:
                    return "Auto";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Lays the texts of the current language in the list over the table.
        /// </summary>
        public static void PerformStringUpdateFromConfig(List<PBConfStringExtraConf> confs)
        {
            if (confs == null)
            {
                return;
            }
            EnsureLoaded();
            ApplyExtra(confs);
            extraConfs.Remove(confs);
            extraConfs.Add(confs);
        }

        private static void ApplyExtra(List<PBConfStringExtraConf> confs)
        {
            foreach (PBConfStringExtraConf conf in confs)
            {
                if (conf == null || conf.key == null || conf.msg == null)
                {
                    continue;
                }
                PBConfStringExtraConf.PBConfExtraMsg found = conf.msg.Find(e => e.l10nKey == (int)currentLanguageID);
                if (found == null)
                {
                    found = conf.msg.Find(e => e.l10nKey == AnyLanguageKey);
                }
                if (found != null)
                {
                    texts[conf.key] = found.value;
                }
            }
        }

        #region language setting

        public static LanguageID LoadLanguageIDSetting()
        {
            return (LanguageID)PlayerPrefs.GetInt(LanguageSettingKey, (int)LanguageID.Auto);
        }

        public static void StoreLanguageIDSetting(LanguageID id)
        {
            PlayerPrefs.SetInt(LanguageSettingKey, (int)id);
            PlayerPrefs.Save();
        }

        /// <summary>
        /// What the player chose, Auto included: the server is told this.
        /// </summary>
        public static LanguageID GetLanguageSettingType()
        {
            return LoadLanguageIDSetting();
        }

        /// <summary>
        /// While the setting is Auto, the texts follow the language that the server picked at
        /// login.
        /// </summary>
        public static void TryDoFristLoginLanguageSwitch(int autoL10nSet)
        {
            if (LoadLanguageIDSetting() != LanguageID.Auto || !Enum.IsDefined(typeof(LanguageID), autoL10nSet))
            {
                return;
            }
            LanguageID id = (LanguageID)autoL10nSet;
            if (id > LanguageID.Auto && id != CurrentLanguageID)
            {
                TrySwitchingToLanguage(id);
            }
        }

        /// <summary>
        /// Loads the language's base texts and lays the extra configs over them again. False when
        /// the language has neither a base file nor an asset in the package; the texts stay as
        /// they were.
        /// </summary>
        public static bool TrySwitchingToLanguage(LanguageID id)
        {
            if (id == LanguageID.Auto)
            {
                id = SystemLanguageID();
            }
            PBConf conf = LoadLanguageBase(id);
            if (conf == null)
            {
                return false;
            }
            currentLanguageID = id;
            texts = new Dictionary<string, string>();
            if (conf.strExtraConf != null)
            {
                ApplyExtra(conf.strExtraConf);
            }
            foreach (List<PBConfStringExtraConf> extra in extraConfs)
            {
                ApplyExtra(extra);
            }
            return true;
        }

        private static LanguageID SystemLanguageID()
        {
            switch (Application.systemLanguage)
            {
                case SystemLanguage.French:
                    return LanguageID.fr;
                case SystemLanguage.German:
                    return LanguageID.ger;
                default:
                    return LanguageID.en_US;
            }
        }

        /// <summary>
        /// The first lookup loads the language of the setting, or English when that one has no
        /// texts here.
        /// </summary>
        private static void EnsureLoaded()
        {
            if (currentLanguageID != LanguageID.Undefined)
            {
                return;
            }
            LanguageID setting = LoadLanguageIDSetting();
            currentLanguageID = setting == LanguageID.Auto || setting == LanguageID.Undefined ? SystemLanguageID() : setting;
            if (!TrySwitchingToLanguage(currentLanguageID))
            {
                TrySwitchingToLanguage(LanguageID.en_US);
            }
        }

        #endregion

        #region language files

        public static string LanguageDirectory
        {
            get { return Path.Combine(Application.persistentDataPath, "language"); }
        }

        public static void EnsureLanguageDirectory()
        {
            Directory.CreateDirectory(LanguageDirectory);
        }

        public static string GetLanguageBaseFilePath(LanguageID id)
        {
            return Path.Combine(LanguageDirectory, "language_" + (int)id + ".bytes");
        }

        /// <summary>
        /// The language's base texts shipped in the package, or null.
        /// </summary>
        public static TextAsset TryToLoadLanguageAsset(int id)
        {
            return Resources.Load(LanguageAssetFolder + id) as TextAsset;
        }

        /// <summary>
        /// The languages whose base texts are here, as base file or package asset.
        /// </summary>
        public static List<int> GetLocallyExistedLanguageSet()
        {
            List<int> set = new List<int>();
            foreach (LanguageID id in Enum.GetValues(typeof(LanguageID)))
            {
                if (id <= LanguageID.Auto)
                {
                    continue;
                }
                if (File.Exists(GetLanguageBaseFilePath(id)) || TryToLoadLanguageAsset((int)id) != null)
                {
                    set.Add((int)id);
                }
            }
            return set;
        }

        private static PBConf LoadLanguageBase(LanguageID id)
        {
            byte[] bytes = null;
            string path = GetLanguageBaseFilePath(id);
            if (File.Exists(path))
            {
                bytes = File.ReadAllBytes(path);
            }
            else
            {
                TextAsset asset = TryToLoadLanguageAsset((int)id);
                if (asset != null)
                {
                    bytes = asset.bytes;
                }
            }
            if (bytes == null)
            {
                return null;
            }
            try
            {
                using (MemoryStream ms = new MemoryStream(bytes))
                {
                    return configSerializer.Deserialize(ms, null, typeof(PBConf)) as PBConf;
                }
            }
            catch (Exception e)
            {
                Logger.LogWarning("Language base of " + id + " does not read: " + e.Message);
                return null;
            }
        }

        #endregion
    }
}
