/*
 * Parses a text manifest of asset bundles into ChecksumData records, one line per bundle in the
 * form name=md5=big version=small version=crc with an optional priority. Records are looked up by
 * bundle name. Those whose name contains .unity3d are also indexed as scenes under the text before
 * the name's first dot. Each parse replaces both indexes, and the manifest text arrives through
 * SetServerChecksumDic.
 */
using System.IO;
using System.Collections.Generic;

using UnityEngine;

namespace LittleEmpire2.Base.ResMgr
{
    public class ChecksumData
    {
        public string bundleName;
        public string md5;
        public int bigVersion;
        public int smallVersion;
        public uint crc;
        public uint priority;

        public ChecksumData(string bundleName, string MD5, int bV, int sV, uint cRc, uint priority = 0)
        {
            this.bundleName = bundleName;
            this.md5 = MD5;
            this.bigVersion = bV;
            this.smallVersion = sV;
            this.crc = cRc;
            this.priority = priority;
        }

        /// <summary>
        /// Example: "Battle.unity3d" gives "Battle". The cut is at the first dot, so "a.b.unity3d"
        /// gives "a"; the result is null when the name lacks .unity3d.
        /// </summary>
        public string TryGetSceneName()
        {
            if (bundleName.Contains(".unity3d"))
            {
                return bundleName.Substring(0, bundleName.IndexOf('.'));
            }
            return null;
        }

    }

    public class BundleChecksumData
    {
        private string checksumFileName;

        /// <summary>
        /// Internal so BundleChecksumMgr can iterate entries directly; it stays empty until a
        /// manifest is parsed.
        /// </summary>
        internal Dictionary<string, ChecksumData> checksumDic = new Dictionary<string, ChecksumData>();
        private Dictionary<string, ChecksumData> scenesDic = new Dictionary<string, ChecksumData>();

        public BundleChecksumData(string fileName)
        {
            this.checksumFileName = fileName;
        }

        /// <summary>
        /// Returns null when the bundle is not listed.
        /// </summary>
        public ChecksumData GetChecksum(string bundleName)
        {
            ChecksumData result = null;
            checksumDic.TryGetValue(bundleName, out result);
            return result;
        }

        public ChecksumData GetSceneChecksum(string sceneName)
        {
            ChecksumData result = null;
            scenesDic.TryGetValue(sceneName, out result);
            return result;
        }

        /// <summary>
        /// Returns a copy, so a caller may change the set without touching the manifest.
        /// </summary>
        public HashSet<string> GetBundleKeySet()
        {
            HashSet<string> keySet = new HashSet<string>();
            foreach (var item in checksumDic.Keys)
            {
                keySet.Add(item);
            }
            return keySet;
        }

        //bundle_name=md5code=version_big=version_small=crc[=priority]
        private void ParseChecksum(string[] lines)
        {
            // Both indexes are replaced before the input is checked, so null or empty input leaves
            // them empty.
            this.checksumDic = new Dictionary<string, ChecksumData>();
            this.scenesDic = new Dictionary<string, ChecksumData>();
            if (lines == null || lines.Length == 0)
            {
                return;
            }
            foreach (string e in lines)
            {
                string[] values = e.Split(new char[] { '=' });
                // Lines with fewer than five fields, or with an empty one among the first five,
                // are skipped, which also drops blank and trailing lines; fields beyond the sixth
                // are ignored.
                if (values.Length < 5 || string.IsNullOrEmpty(values[0]) || string.IsNullOrEmpty(values[1]) || string.IsNullOrEmpty(values[2]) || string.IsNullOrEmpty(values[3]) || string.IsNullOrEmpty(values[4]))
                {
                    continue;
                }
                // Every field is trimmed, which also removes a carriage return left on the last
                // field by CRLF line ends.
                string bundleName = values[0].Trim();
                uint priority = 0;
                if (values.Length >= 6)
                {
                    // A non-numeric number field throws out of SetServerChecksumDic, and the
                    // entries parsed before it stay in the new indexes.
                    priority = uint.Parse(values[5].Trim());
                }
                ChecksumData data = new ChecksumData(bundleName, values[1].Trim(), int.Parse(values[2].Trim()), int.Parse(values[3].Trim()), uint.Parse(values[4].Trim()), priority);
                // Dictionary.Add throws on a repeated bundle name. It also throws on a repeated
                // scene name, such as from "Map.unity3d" and "Map.hd.unity3d", which both yield
                // "Map".
                checksumDic.Add(bundleName, data);
                string sname = data.TryGetSceneName();
                if (sname != null)
                {
                    scenesDic.Add(sname, data);
                }
            }
        }

        public string GetChecksumFileName()
        {
            return this.checksumFileName;
        }

        public string GetChecksumBundleName()
        {
            // E.g. basechecksum.txt becomes basechecksum.txt.bundle.
            return this.checksumFileName + ".bundle";
        }

        public void SetServerChecksumDic(string text)
        {
            using (StringReader reader = new StringReader(text))
            {
                string[] lines = reader.ReadToEnd().Split(new char[] { '\n' });
                this.ParseChecksum(lines);
            }
        }
    }
}
