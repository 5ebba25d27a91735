/*
 * Builds the rows of the build menu from building configs taken in disOrder. Each row gets the
 * current count and cap, the next user level that raises the cap, the cost, and lock flags. The
 * rows are then sorted so that entries not blocked by count or level come first. While the rows
 * are built, the new-building indicator on the main UI is switched on when at least one non-core
 * building can be built now.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using config;
using LBE.Data;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using UnityEngine;
using LBE;
using view;

namespace LittleEmpire2.GameLogic.DataSystem
{
	/// <summary>
	/// One menu row. NextLvMoreCount stays -1 when no higher user level raises the cap.
	/// </summary>
	public class BuildingCreateInfo
	{
		public int Type;
		public int Category;
		public long NeedTime;
		public string Name;
		public string Desc;
		public config.PBConfReward Reward;
		public string IconId;
		public int Count;
		public int MaxCount;
		public int NeedUserLevel;
		public int NextLvMoreCount = -1;

		/// <summary>
		/// InitBuildingCreateInfo sets IsUserLevelLock, IsCountLock and IsRewardLock; only the
		/// first two affect sort order.
		/// </summary>
		public bool IsUserLevelLock;
		public bool IsCastleLevelLock;
		public bool IsCountLock;
		public bool IsGoldLock;
		public bool IsMojoLock;
		public bool IsRewardLock;
		
		public int Order;
	}
	public class DataSysBuildingCreate : DataSys
	{
		public List<BuildingCreateInfo> BuildingCreateInfos = new List<BuildingCreateInfo>();

		public BuildingCreateInfo CurCreateInfo = new BuildingCreateInfo();

		public bool ShowIndicator;


		public DataSysBuildingCreate( int  id ) : base(id)
		{
			
		}

		/// <summary>
		/// A row blocked by count or user level ranks after unblocked rows, whatever its Order;
		/// inside each group a lower Order comes first. Example: an unblocked row with Order 5
		/// sorts before a blocked row with Order 1.
		/// </summary>
		private int DefaultComparator(BuildingCreateInfo lC, BuildingCreateInfo rC)
		{
			int Comparator;
			
			int lType = 0;
			if(!lC.IsCountLock && !lC.IsUserLevelLock)
			{
				lType = 0;
			}
			else
			{
				lType = 1;
			}
			
			int rType = 0;
			if(!rC.IsCountLock && !rC.IsUserLevelLock)
			{
				rType = 0;
			}
			else
			{
				rType = 1;
			}

			if(lC.Order == rC.Order && lType == rType)
			{
				Comparator = 0;
			}
			else
			{
				Comparator = (lType < rType || (lType == rType && lC.Order < rC.Order)) ? -1 : 1;
			}
					
			return Comparator;
		}

		/// <summary>
		/// Walks user levels from the current one up to 99 and returns the first level whose cap is
		/// above the current cap. It returns -1 if none is found or the config runs out. Example: a
		/// cap of 2 at levels 10–14 and 3 at level 15 returns 15 for a level-10 user.
		/// </summary>
		private int GetMoreCountUserLv(int buildingType)
		{
			DataSysUser user = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
			var countConfig = App.Game.ConfigureMgr.GetBuildingCountConf(buildingType, user.ViewUser.level);
			int count = countConfig.count;
			int nextLvMoreCount = -1;
			for(int i = user.ViewUser.level; i < 100; i++)
			{
				countConfig = App.Game.ConfigureMgr.GetBuildingCountConf(buildingType, i);
				
				if(null == countConfig)
					break;
				
				if(countConfig.count > count)
				{
					nextLvMoreCount = i;
					break;
				}
			}

			return nextLvMoreCount;
		}



		public void InitBuildingCreateInfo()
		{
			// The indicator starts off and is only turned on inside the loop, so it reflects just
			// this pass.
			SetBuildingShowIndicator(false);
			BuildingCreateInfos.Clear();
			// Sorts a copy so the order of the shared config list is not changed.
			List<config.PBBuildingConf> buildingConfs = new List<config.PBBuildingConf>(App.Game.ConfigureMgr.Cfg.buildingConf);	
			
			buildingConfs.Sort(delegate(config.PBBuildingConf A, config.PBBuildingConf B){  return A.disOrder - B.disOrder; });
			
			DataSysUser user = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
			foreach(var conf in buildingConfs)
			{	
				var countConfig = App.Game.ConfigureMgr.GetBuildingCountConf(conf.gId, user.ViewUser.level);
				BuildingCreateInfo buildingCreateInfo =new BuildingCreateInfo();
				buildingCreateInfo.Type = conf.gId;
				buildingCreateInfo.Category = conf.category;
				buildingCreateInfo.Name = MultilanguageMgr.GetMutiText(conf.nameId);
				buildingCreateInfo.Desc = MultilanguageMgr.GetMutiText(conf.descId);
				buildingCreateInfo.Count = App.Game.LogicSceneMgr.GetBuildingCount(buildingCreateInfo.Type);
				buildingCreateInfo.Order = conf.disOrder;
				buildingCreateInfo.MaxCount = countConfig.count;
				buildingCreateInfo.NextLvMoreCount = GetMoreCountUserLv(conf.gId);

				
				// The level-0 upgrade config gives the construction icon, cost, time and level
				// need. If it is missing, the row keeps all lock flags false.
				var levelConfig = App.Game.ConfigureMgr.GetBuildingUpgradeConf(conf.gId, 0);
				
				if(null != levelConfig)
				{
					buildingCreateInfo.IconId = levelConfig.icon;
					buildingCreateInfo.Reward = App.Game.ConfigureMgr.GetReward(levelConfig);
					buildingCreateInfo.NeedTime = levelConfig.useTime;
					buildingCreateInfo.NeedUserLevel = levelConfig.userLevel;
					buildingCreateInfo.IsUserLevelLock = user.ViewUser.level < levelConfig.userLevel;
					buildingCreateInfo.IsCountLock =  buildingCreateInfo.Count >= buildingCreateInfo.MaxCount;

					DataSysItem itemData = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ITEM) as DataSysItem;

					// Reward holds the build cost, checked against mojo, gold, or the item count
					// of that type.
					if( ( null != buildingCreateInfo.Reward ))
					{
							if(buildingCreateInfo.Reward.type == (int)GlobalType.Mojo)
							{
								buildingCreateInfo.IsRewardLock = user.ViewUser.mojo < buildingCreateInfo.Reward.count;
							}
							else if(buildingCreateInfo.Reward.type == (int)GlobalType.Gold)
							{
								buildingCreateInfo.IsRewardLock = user.ViewUser.gold < buildingCreateInfo.Reward.count;
							}
							else
							{
								buildingCreateInfo.IsRewardLock = itemData.GetItemCount(buildingCreateInfo.Reward.type) < buildingCreateInfo.Reward.count;
							}
					}

	
				}

				BuildingCreateInfos.Add(buildingCreateInfo);

				// These core building types never turn the indicator on; any other type that is
				// unlocked, affordable and under its cap does.
				if(buildingCreateInfo.Type != (int)GlobalType.Castle &&
				   buildingCreateInfo.Type != (int)GlobalType.Residence &&
				   buildingCreateInfo.Type != (int)GlobalType.Barracks &&
				   buildingCreateInfo.Type != (int)GlobalType.Warehouse &&
				   buildingCreateInfo.Type != (int)GlobalType.Forgingshop &&
				   !buildingCreateInfo.IsUserLevelLock && !buildingCreateInfo.IsRewardLock && !buildingCreateInfo.IsCountLock)
				{
					SetBuildingShowIndicator(true);
				}


			}

			// Sorted only once every row has been added and its flags set.
			BuildingCreateInfos.Sort(this.DefaultComparator);
		}



		/// <summary>
		/// The flag is always stored, but the main UI is refreshed only when its root and wrapper
		/// exist.
		/// </summary>
		public void SetBuildingShowIndicator(bool Show)
		{
			ShowIndicator = Show;
			if(MainUIFrame.Instance.Root != null && MainUIFrame.Instance.Root.GetComponent<MainUIFrameWapper>() != null)
				MainUIFrame.Instance.Root.GetComponent<MainUIFrameWapper>().UpdateNewBuildingIndicator();
		}



	}
}
