/*
 * Keeps the client's list of the player's building records from the server, updated and removed by
 * key. It also tracks the positions of moved buildings and the objects put in the bag. Timers are
 * ticked once per second, and the gold mines' storage and hourly output are summed from config by
 * level.
 */
using System;
using System.Collections.Generic;
using LBE.Data;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.LogicObjs;
using UnityEngine;
using view;
using config;

namespace LittleEmpire2.GameLogic.DataSystem
{
	public class BuildingInfo
	{
		public long ServerId;
		public Vector3 Pos;
		public int Type;
		public float LeftTime;
		public int Level;
		public int Status;
	}
		
	public class DataSysBuildings : DataSys
	{
		public List<view.PBViewBuilding> BuildList = new List<view.PBViewBuilding>();
		public Dictionary<long, Vector3> BuildingOriPosDic = new Dictionary<long, Vector3>();
		public List<BuildingInfo> TransformedBuildings = new List<BuildingInfo>();
		public List<LogicObj> ObjsInBag = new List<LogicObj>();
		
		public DataSysBuildings(int  id) : base(id)
		{
			
		}
		
		/// <summary>
		/// No break, so with duplicate keys the last match wins; returns null when nothing matches.
		/// GetBuildingDataByGlobalType works the same way by type.
		/// </summary>
		public view.PBViewBuilding GetBuildingDataById(long  BuildingId)
		{
			view.PBViewBuilding CurBuild = null;
			foreach(view.PBViewBuilding b in BuildList )
			{
				if(b.key == BuildingId)
				{
					CurBuild = b;
				}
			}
			return CurBuild;
		}
		
		public view.PBViewBuilding GetBuildingDataByGlobalType(int globalType)
		{
			view.PBViewBuilding CurBuild = null;
			foreach(view.PBViewBuilding b in BuildList)
			{
				if(b.type == globalType)
				{
					CurBuild = b;
				}
			}
			return CurBuild;
		}
		
		
		/// <summary>
		/// Stores the object's new world position both in TransformedBuildings (added or updated)
		/// and in the matching building record. World x maps to centerX and world z to centerY.
		/// </summary>
		public void TransformBuilding(LittleEmpire2.GameLogic.LogicObjs.LogicObj  Building)
		{
			if(Building == null)
				return;
			
			bool Found =false;
			foreach(BuildingInfo b in TransformedBuildings)
			{
				if(b.ServerId == Building.ServerId)
				{
					b.Pos = Building.Go.transform.position;
					Found = true;
				}
			}
			
			if(!Found)
			{
				BuildingInfo Info = new BuildingInfo();
				Info.ServerId = Building.ServerId;
				Info.Pos = Building.Go.transform.position;
				TransformedBuildings.Add(Info);
			}
			
			
			foreach(view.PBViewBuilding b in BuildList)
			{
				if(b.key == Building.ServerId)
				{
					b.centerX = Building.Go.transform.position.x;
					b.centerY = Building.Go.transform.position.z;
				}
			}
			
			
		}
		
		/// <summary>
		/// Adds the object only if that same reference is not already in the bag.
		/// </summary>
		public void BuildToBox(LittleEmpire2.GameLogic.LogicObjs.LogicObj  Building)
		{
			bool Found =false;
			foreach(LogicObj b in ObjsInBag)
			{
				if(b == Building)
				{
					Found = true;	
				}
			}
			
			if(!Found )
			{
				ObjsInBag.Add(Building);
			}
		}
		
		/// <summary>
		/// Replaces the record with the same key, or appends it when none is found.
		/// </summary>
		public void UpdateBuilding(view.PBViewBuilding Building)
		{
			for(int i =0;i<BuildList.Count; i++)
			{
				view.PBViewBuilding b = BuildList[i];
				if(b.key==Building.key)
				{
					BuildList[i] = Building;
					return;
				}
			}
			BuildList.Add(Building);
		}
		
		/// <summary>
		/// Removes only the first record with the same key; no match does nothing.
		/// </summary>
		public void DelBuilding(view.PBViewBuilding Building)
		{
			for(int i =0;i<BuildList.Count; i++)
			{
				view.PBViewBuilding b = BuildList[i];
				if(b.key==Building.key)
				{
					BuildList.RemoveAt(i);
					return;
				}
			}
		}
		
		/// <summary>
		/// Idle gold mines build up time, and idle work buildings count down slaveRelease. A null
		/// entry ends the whole pass; a non-idle building whose timer has already run out is
		/// skipped, and the buildings after it are still ticked.
		/// </summary>
		public void UpdataPerSec(int Delta)
		{
			foreach(view.PBViewBuilding b in BuildList )
			{
				if(b==null)
					return;
				
				if(b.status == 0)
				{
					if(b.type == (int)GlobalType.Goldmine)
					{
						b.timeLeft +=Delta;
					}
					
					if(b.type == (int)GlobalType.Cage)
					{
						b.slaveRelease -=Delta;
					}
					continue;
				}
				
				if(b.timeLeft <=0)
					continue;
				
				b.timeLeft	-=Delta;
			}
		}
		
		public override void Update()
		{
			
		}
		
		
		/// <summary>
		/// 0 means not started, so the first Sync only records the time.
		/// </summary>
		private float previousSyncTime;
		
		
		/// <summary>
		/// Returns the whole seconds since the last sync and moves the stored time forward by just
		/// those seconds, so the fraction carries over. Example: stored 10.0 and now 12.7 returns 2
		/// and stores 12.0.
		/// </summary>
		private int Sync()
		{
			int elapse = 0;
			if(previousSyncTime == 0)
			{
				previousSyncTime = UnityEngine.Time.realtimeSinceStartup;
			}
			else
			{
				elapse = (int)( UnityEngine.Time.realtimeSinceStartup -previousSyncTime);
				if(elapse > 0)
				{			
					previousSyncTime+=elapse;
				}
			}
			return elapse;
		}

		/// <summary>
		/// Adds up storage from goldenMineConf, indexed by each mine's level; null records are
		/// skipped. GetGoldMineTotolSpeed sums productionPerHour the same way.
		/// </summary>
		public int GetGoldMineTotolStorage()
		{
			int storage = 0;
			foreach(var build in BuildList)
			{
				if(build != null && build.type == (int)GlobalType.Goldmine)
				{
					var conf = App.Game.ConfigureMgr.GetBuildingConf(build.type);
					storage += conf.goldenMineConf[build.level].storage;
				}
			}

			return storage;
		}

		public int GetGoldMineTotolSpeed()
		{
			int prodictionPerHour = 0;
			foreach(var build in BuildList)
			{
				if(build != null && build.type == (int)GlobalType.Goldmine)
				{
					var conf = App.Game.ConfigureMgr.GetBuildingConf(build.type);
					prodictionPerHour += conf.goldenMineConf[build.level].productionPerHour;
				}
			}
			return prodictionPerHour;
		}
		
	}
}
