/*
 * Builds skill description text from the multilanguage template keyed by "skill_desc_" plus the
 * skill's gid, filling numbered placeholders with per-level field values. GetDescription fills
 * "$0" to "$6" from the given level. GetDescriptionExt also fills "#0" to "#6" from the next
 * level, or with the text under key "text_1796" when the given level is the last. Both return an
 * empty string when the level index is not below the level count. Replace formats each number for
 * display.
 */
using System;
using config;
using UnityEngine;

namespace LittleEmpire2.GameLogic.Conf.Extension
{
	public static class PBSkillConfExtension
	{
		public static string GetDescription(this PBSkillConf conf, int level)
		{
			// level is a zero-based index into levelConfs, so with 3 entries only levels 0 to 2
			// produce text.
			if (conf.levelConfs.Count > level)
			{
				string sampleString = MultilanguageMgr.GetMutiText("skill_desc_" + conf.gid);
				PBSkillLevelConf levelConf = conf.levelConfs[level];
				// Only fields flagged as specified are substituted; a placeholder whose field is
				// unset stays in the text exactly as written.
				if (levelConf.field0Specified)
				{
					sampleString = Replace(sampleString, "$0", levelConf.field0);
				}
				if (levelConf.field1Specified)
				{
					sampleString = Replace(sampleString, "$1", levelConf.field1);
				}
				if (levelConf.field2Specified)
				{
					sampleString = Replace(sampleString, "$2", levelConf.field2);
				}
				if (levelConf.field3Specified)
				{
					sampleString = Replace(sampleString, "$3", levelConf.field3);
				}
				if (levelConf.field4Specified)
				{
					sampleString = Replace(sampleString, "$4", levelConf.field4);
				}
				if (levelConf.field5Specified)
				{
					sampleString = Replace(sampleString, "$5", levelConf.field5);
				}
				if (levelConf.field6Specified)
				{
					sampleString = Replace(sampleString, "$6", levelConf.field6);
				}
				return sampleString;
			}
			return string.Empty;
		}

        /// <summary>
        /// Gets the description with current and next level values replaced.
        /// </summary>
        /// <returns>The level replace.</returns>
        /// <param name="conf">Conf.</param>
        /// <param name="level">Level.</param>
        public static string GetDescriptionExt(this PBSkillConf conf, int level)
        {
            // The template is fetched before the range check, and is dropped when the level is out
            // of range.
            string sampleString = MultilanguageMgr.GetMutiText("skill_desc_" + conf.gid);
            //get cur level fields
            if (conf.levelConfs.Count > level)
            {
                PBSkillLevelConf curLevelConf = conf.levelConfs[level];
                if (curLevelConf.field0Specified)
                {
                    sampleString = Replace(sampleString, "$0", curLevelConf.field0);
                }
                if (curLevelConf.field1Specified)
                {
                    sampleString = Replace(sampleString, "$1", curLevelConf.field1);
                }
                if (curLevelConf.field2Specified)
                {
                    sampleString = Replace(sampleString, "$2", curLevelConf.field2);
                }
                if (curLevelConf.field3Specified)
                {
                    sampleString = Replace(sampleString, "$3", curLevelConf.field3);
                }
                if (curLevelConf.field4Specified)
                {
                    sampleString = Replace(sampleString, "$4", curLevelConf.field4);
                }
                if (curLevelConf.field5Specified)
                {
                    sampleString = Replace(sampleString, "$5", curLevelConf.field5);
                }
                if (curLevelConf.field6Specified)
                {
                    sampleString = Replace(sampleString, "$6", curLevelConf.field6);
                }


            }
            else
            {
                // Returning here also keeps the next-level and last-level branches from indexing
                // past the end of levelConfs.
                return string.Empty;
            }


            //get next level fiels
            if (conf.levelConfs.Count > level + 1)  //If bigger, get next level replace field $ -> #, keep compitable
            {
                PBSkillLevelConf nextLevelConf = conf.levelConfs[level + 1];
                if (nextLevelConf.field0Specified)
                {
                    sampleString = Replace(sampleString, "#0", nextLevelConf.field0);
                }
                if (nextLevelConf.field1Specified)
                {
                    sampleString = Replace(sampleString, "#1", nextLevelConf.field1);
                }
                if (nextLevelConf.field2Specified)
                {
                    sampleString = Replace(sampleString, "#2", nextLevelConf.field2);
                }
                if (nextLevelConf.field3Specified)
                {
                    sampleString = Replace(sampleString, "#3", nextLevelConf.field3);
                }
                if (nextLevelConf.field4Specified)
                {
                    sampleString = Replace(sampleString, "#4", nextLevelConf.field4);
                }
                if (nextLevelConf.field5Specified)
                {
                    sampleString = Replace(sampleString, "#5", nextLevelConf.field5);
                }
                if (nextLevelConf.field6Specified)
                {
                    sampleString = Replace(sampleString, "#6", nextLevelConf.field6);
                }
            }
            else    //Level is last index, use 无  replace
            {
                // In this branch the specified flags of the current level, not of any next level,
                // decide which "#n" placeholders are replaced.
                PBSkillLevelConf curLevelConf = conf.levelConfs[level];
                string  replaceString = MultilanguageMgr.GetMutiText("text_1796");

                if (curLevelConf.field0Specified)
                {
                    // The replacement here is already text, so it calls string.Replace directly
                    // instead of the numeric helper.
                    sampleString = sampleString.Replace("#0", replaceString);
                }
                if (curLevelConf.field1Specified)
                {
                    sampleString = sampleString.Replace("#1", replaceString);
                }
                if (curLevelConf.field2Specified)
                {
                    sampleString = sampleString.Replace("#2", replaceString);
                }
                if (curLevelConf.field3Specified)
                {
                    sampleString = sampleString.Replace("#3", replaceString);
                }
                if (curLevelConf.field4Specified)
                {
                    sampleString = sampleString.Replace("#4", replaceString);
                }
                if (curLevelConf.field5Specified)
                {
                    sampleString = sampleString.Replace("#5", replaceString);
                }
                if (curLevelConf.field6Specified)
                {
                    sampleString = sampleString.Replace("#6", replaceString);
                }
            }
            return sampleString;
        }


		/// <summary>
		/// Casts to int, truncating toward zero, and compares the result back to the float. If they
		/// are equal the value prints with no decimals: 5.0 gives "5". Otherwise it prints with two
		/// decimals: 2.5 gives whole 2, which is not equal, so "2.50", and 1.234 gives "1.23".
		/// </summary>
		private static string Replace(string sampleString, string placeHold, float value)
		{
			int whole = (int)value;
			if (whole == value)
			{
                return sampleString.Replace(placeHold, whole.ToString());
			}
            return sampleString.Replace(placeHold, value.ToString("0.00"));
		}
	}
}
