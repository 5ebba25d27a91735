/*
 * Describes hero science upgrades with ScienceUpgradeInfo records and keeps a list of them. The
 * constructor fills the list with five entries, all of Type 1 and Level 1, that differ only in
 * Desc. UpgradeInfo and BeginUpgrade are not set anywhere in the shown code, so they stay null and
 * false unless a caller assigns them.
 */
using System;
using System.Collections.Generic;

namespace LittleEmpire2.GameLogic.DataSystem
{
    /// <summary>
    /// Numeric fields default to 0 and IsLock to false, while Desc and Name start as empty strings
    /// rather than null.
    /// </summary>
    public class ScienceUpgradeInfo
    {
        public int Type;  	 
        public int Level;  	   			
        public long SpendTime;
        public long LeftTime;
        public string Desc = string.Empty;
        public long OwnerId;
        public bool IsLock;
        public string Name = string.Empty;
    }

    public class DataSysHeroScienceUpgrade : DataSys
    {
        public ScienceUpgradeInfo UpgradeInfo;
        public bool BeginUpgrade;

        /// <summary>
        /// Filled in the constructor, so every new instance starts with the same five entries and
        /// anything added later comes after them.
        /// </summary>
        public List<ScienceUpgradeInfo> HeroScienceUpgradeInfos = new List<ScienceUpgradeInfo>();
        public DataSysHeroScienceUpgrade(int id) : base(id) 
        {
            InitHeroScienceUpgradeInfo();
        }

        /// <summary>
        /// Adds the same object to the list only once per new instance, so the five entries are
        /// distinct objects.
        /// </summary>
        private void InitHeroScienceUpgradeInfo()
        {

            ScienceUpgradeInfo hsuInfo = new ScienceUpgradeInfo();
            hsuInfo.Type = 1;
            hsuInfo.Level = 1;
            hsuInfo.Desc = "asdfasl;fkas;lf;lsadfkl;";
            HeroScienceUpgradeInfos.Add(hsuInfo);


            hsuInfo = new ScienceUpgradeInfo();
            hsuInfo.Type = 1;
            hsuInfo.Level = 1;
            hsuInfo.Desc = "asfaeftrhfghf ";
            HeroScienceUpgradeInfos.Add(hsuInfo);


            hsuInfo = new ScienceUpgradeInfo();
            hsuInfo.Type = 1;
            hsuInfo.Level = 1;
            hsuInfo.Desc = "sdfsdfogohpphjhj";
            HeroScienceUpgradeInfos.Add(hsuInfo);


            hsuInfo = new ScienceUpgradeInfo();
            hsuInfo.Type = 1;
            hsuInfo.Level = 1;
            hsuInfo.Desc = "itikfkfjfdjdjfjdfg";
            HeroScienceUpgradeInfos.Add(hsuInfo);


            hsuInfo = new ScienceUpgradeInfo();
            hsuInfo.Type = 1;
            hsuInfo.Level = 1;
            hsuInfo.Desc = "osiufiuodfgdofig";
            HeroScienceUpgradeInfos.Add(hsuInfo);

        }
    }
}
