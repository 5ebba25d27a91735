/*
 * Builds a random display name by joining the localized text of one ID with the family-name prefix
 * and one ID with the first-name prefix. The two ID lists are loaded on the first request and
 * reused afterward. Language only carries per-language strings.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LittleEmpire2.GameLogic.UserName
{
    public class Language
    {
        public string Id;
        public string Simplified_CN;
        public string Traditional_CN;
        public string EN;
    }
    public class UserNameMgr
    {
        private const string FirstPartPrefix = "familyName_";
        private const string SecondPartPrefix = "firstName_";
        private bool initialized = false;
        private List<string> firstNameList = new List<string>();
        private List<string> secondNameList = new List<string>();
        private static readonly string UnKnown = "???";

        public string RandomNewName()
        {
            if (!initialized)
            {
                InitNameList();
            }
            // The int overload of Random.Range excludes its maximum, so the index falls in
            // 0..Count-1. An empty list gives index 0 and the lookup throws.
            return MultilanguageMgr.GetMutiText(firstNameList[UnityEngine.Random.Range(0,firstNameList.Count)])
                    + MultilanguageMgr.GetMutiText(secondNameList[UnityEngine.Random.Range(0,secondNameList.Count)]);
        }

        private void InitNameList()
        {
            // The flag is set before the queries, so they run only once even if one of them
            // throws.
            initialized = true;

            firstNameList = MultilanguageMgr.QueryIDsWithPrefixAndNonNullValue(FirstPartPrefix);
            secondNameList = MultilanguageMgr.QueryIDsWithPrefixAndNonNullValue(SecondPartPrefix);
        }
        
    }

}
