/*
 * Holds the player's bag contents as display lists, keeps separate id-keyed dictionaries of
 * equipment and gems, and builds tooltip text for equipment, gems and items. ReBuildBagList clears
 * and refills all seven lists from the user data system's view (equips, gem, items), so the list
 * getters show old or empty contents until it is called after the bag data changes. The equipment
 * and gem dictionaries change only through the Add, Update, Remove and bulk Update calls and never
 * read the lists. The count and lookup helpers scan the user view's items again on every call, and
 * Update counts item timers down once per accumulated second.
 */
using System.Collections.Generic;
using LBE;
using System;
using config;
using view;
using LittleEmpire2.GameLogic.DataSystem;
using UnityEngine;

namespace LittleEmpire2.GameLogic.DataSystem
{
	public class DataSysItem : DataSys
	{
		/// <summary>
		/// Seconds from App.Clock accumulated since the last timer tick in Update; it goes back to
		/// 0 after each tick.
		/// </summary>
		private float T;
		private List<UIGameItem> itemList = new List<UIGameItem>();
		private List<UIGameItem> equipList = new List<UIGameItem>();
		private List<UIGameItem> weaponList = new List<UIGameItem>();
		private List<UIGameItem> helmetList = new List<UIGameItem>();
		private List<UIGameItem> armorList = new List<UIGameItem>();
		private List<UIGameItem> decorationList = new List<UIGameItem>();
		private List<UIGameItem> gemList = new List<UIGameItem>();

		/// <summary>
		/// Filled only by AddEquip, UpdateEquip and UpdateEquips; ReBuildBagList never reads or
		/// writes it.
		/// </summary>
		private Dictionary<long, PBViewEquip> equipDic = new Dictionary<long, PBViewEquip>();
		/// <summary>
		/// Filled only by AddGem, UpdateGem and UpdateGems; GetGem does not read it.
		/// </summary>
		public Dictionary<long, PBViewGem> gemDic = new Dictionary<long, PBViewGem>();

		public DataSysItem(int id)
			: base(id)
		{

		}

		/// <summary>
		/// 得到所有道具列表
		/// </summary>
		/// <returns></returns>
		public List<UIGameItem> GetItemList()
		{
			// Each getter returns the live list. ReBuildBagList clears and refills these same
			// instances, so a caller that keeps the reference sees the rebuilt contents.
			return itemList;
		}

		/// <summary>
		/// 得到所有武器装备列表
		/// </summary>
		/// <returns></returns>
		public List<UIGameItem> GetEquipList()
		{
			return equipList;
		}

		/// <summary>
		/// 得到武器列表
		/// </summary>
		/// <returns></returns>
		public List<UIGameItem> GetWeaponList()
		{
			return weaponList;
		}

		/// <summary>
		/// 得到头盔列表
		/// </summary>
		/// <returns></returns>
		public List<UIGameItem> GetHelmetList()
		{
			return helmetList;
		}

		/// <summary>
		/// 得到盔甲列表
		/// </summary>
		/// <returns></returns>
		public List<UIGameItem> GetArmorList()
		{
			return armorList;
		}

		/// <summary>
		/// 得到饰品列表
		/// </summary>
		/// <returns></returns>
		public List<UIGameItem> GetDecorationList()
		{
			return decorationList;
		}

		/// <summary>
		/// 得到宝石列表
		/// </summary>
		/// <returns></returns>
		public List<UIGameItem> GetGemList()
		{
			return gemList;
		}

		/// <summary>
		/// 在请求最新物品包后重新刷新本地物品包
		/// </summary>
		public void ReBuildBagList()
		{
			// Clearing first makes the rebuild a full replacement, and it must happen before the
			// user view is read again.
			equipList.Clear();
			itemList.Clear();
			weaponList.Clear();
			helmetList.Clear();
			armorList.Clear();
			decorationList.Clear();
			gemList.Clear();
			DataSysUser user = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
			//装备包
			foreach (PBViewEquip view in user.ViewUser.equips)
			{
				// Every equip goes into equipList. A type list gets its own separate UIGameItem: 1
				// weapon, 2 armor, 3 helmet, 4 decoration. An equip with no config, or with any
				// other type, appears only in equipList.
				equipList.Add(new UIGameItem(view));
				PBEquipConf conf = App.Game.ConfigureMgr.GetEquipConf(view.gid);
				if(null != conf){
					if(conf.type == 1){
						weaponList.Add(new UIGameItem(view));
					}else if(conf.type == 3){
						helmetList.Add(new UIGameItem(view));
					}else if(conf.type == 2){
						armorList.Add(new UIGameItem(view));
					}else if(conf.type == 4){
						decorationList.Add(new UIGameItem(view));
					}
				}
				
			}

			//Gem包
			foreach (PBViewGem view in user.ViewUser.gem)
			{
				gemList.Add(new UIGameItem(view));
			}

			//道具包
			foreach (PBViewItem view in user.ViewUser.items)
			{
				//未被使用的物品才有更新
				if(view.active==0)
                {
					itemList.Add(new UIGameItem(view));
                }
			}
			// Only itemList and equipList are sorted, using UIGameItem's default comparison. The
			// type lists and gemList keep the order of the user view.
			itemList.Sort();
			equipList.Sort();
		}

		public override void Update()
		{
			base.Update ();
			// Trace for frames of 0.4 s: T goes 0.4, 0.8, 1.2. Only at 1.2 does each running timer
			// lose one second, and then T returns to 0, so the extra 0.2 is not carried over.
			T += App.Clock.DeltaTimeSec;

			DataSysUser user = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
			// Only items whose leftTime is still above 0 are counted down, so a timer stops at 0
			// and never goes below it.
			foreach(PBViewItem item in user.ViewUser.items){
				if(item.leftTime > 0){
					if(T > 1){
						item.leftTime -= 1;
					}
				}
			}
			if(T > 1){
				T = 0;
			}

		}
		public void AddEquip(PBViewEquip equip)
		{
			// A duplicate id is ignored and the first stored view is kept. UpdateEquip is the call
			// that overwrites.
			if (!equipDic.ContainsKey(equip.id))
			{
				equipDic.Add(equip.id, equip);
			}
		}

		public void UpdateEquip(PBViewEquip equip)
		{
			if (equipDic.ContainsKey(equip.id))
			{
				// Overwrites the stored view for a known id, or adds it as new through AddEquip.
				equipDic[equip.id] = equip;
			}
			else
			{
				AddEquip(equip);
			}
		}

		public void RemoveEquip(long equipID)
		{
			// Removing an id that is not stored does nothing.
			if (equipDic.ContainsKey(equipID))
			{
				equipDic.Remove(equipID);
			}
		}

		public void RemoveEquip(PBViewEquip equip)
		{
			if (equipDic.ContainsKey(equip.id))
			{
				equipDic.Remove(equip.id);
			}
		}

		public PBViewEquip GetEquip(long equipID)
		{
			if (equipDic.ContainsKey(equipID))
			{
				// Returns null when the id is not in equipDic.
				return equipDic[equipID];
			}
			
			return null;
		}

		public Dictionary<long, PBViewEquip> GetEquipDic()
		{
			// Returns the live dictionary, so changes a caller makes to it also change this
			// object.
			return equipDic;
		}

		/// <summary>
		/// 更新身上穿戴的装备
		/// </summary>
		/// <param name="equips"></param>
		public void UpdateEquips(List<PBViewEquip> equips)
		{
			// The whole set is replaced. An empty list leaves the dictionary empty, and a
			// duplicate id keeps its first entry.
			equipDic.Clear();
			foreach (PBViewEquip view in equips)
			{
				AddEquip(view);
			}
		}

		/// <summary>
		/// 得到当前荣誉勋章数量
		/// </summary>
		/// <returns></returns>
		public int GetCurHonorCount()
		{
			int nHonorCount = 0;
			DataSysUser user = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
			// One gid can appear in several item entries, so the counts of every matching entry
			// are added together.
			foreach (PBViewItem view in user.ViewUser.items)
			{
				if (view.gid == 50000001)
				{
					nHonorCount += view.count;
				}
			}

			return nHonorCount;
		}

		/// <summary>
		/// 得到某一特定物品的数量
		/// </summary>
		/// <param name="itemGID"></param>
		/// <returns></returns>
		public int GetItemCount(GlobalType itemGID)
		{
			// The enum value is cast to its int gid and counted by the int overload.
			return GetItemCount((int)itemGID);
		}
		public int GetItemCount(int ItemId){
			int nHonorCount = 0;
			DataSysUser user = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
			foreach (PBViewItem view in user.ViewUser.items)
			{
				if (view.gid == ItemId)
				{
					nHonorCount += view.count;
				}
			}
			
			return nHonorCount;
		}
		public long GetItemId(int ItemId){
			DataSysUser user = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
			foreach (PBViewItem view in user.ViewUser.items)
			{
				if (view.gid == ItemId)
				{
					// Returns the id of the first entry with this gid, or -1 when there is none.
					return view.id;
				}
			}
			return -1;
		}
		/// <summary>
		/// 得到某一特定物品的数量（未被使用的）
		/// </summary>
		/// <param name="ItemId"></param>
		/// <returns></returns>
		public int GetUnUsedItemCount(int ItemId){
			int nHonorCount = 0;
			DataSysUser user = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
			foreach (PBViewItem view in user.ViewUser.items)
			{
				// Counts only entries that are not active, the same filter ReBuildBagList uses for
				// itemList.
				if (view.gid == ItemId&&view.active==0)
				{
					nHonorCount += view.count;
				}
			}
			
			return nHonorCount;
		}
		/// <summary>
		/// 得到技能书
		/// </summary>
		/// <returns></returns>
		public PBViewItem GetCurSkillFragment()
		{
			DataSysUser user = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
			foreach (PBViewItem view in user.ViewUser.items)
			{
				if (view.gid == 50000002)
				{
					// Returns the first entry with this gid, or null when there is none.
					return view;
				}
			}

			return null;
		}

		/// <summary>
		/// 新增宝石到本地
		/// </summary>
		/// <param name="gem"></param>
		public void AddGem(PBViewGem gem)
		{
			if (!gemDic.ContainsKey(gem.id))
			{
				gemDic.Add(gem.id, gem);
			}
		}

        public PBViewGem GetGem(long gemID)
        {
            // Looks the gem up in the user view's gem list, not in gemDic, so it can find gems
            // that were never added to the dictionary.
            DataSysUser user = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            foreach (var item in user.ViewUser.gem)
            {
                if (item.id == gemID)
                    return item;
            }
            return null;
        }
        
		/// <summary>
		/// 更新宝石
		/// </summary>
		/// <param name="gem"></param>
		public void UpdateGem(PBViewGem gem)
		{
			if (gemDic.ContainsKey(gem.id))
			{
				gemDic[gem.id] = gem;
			}
			else
			{
				AddGem(gem);
			}
		}

		/// <summary>
		/// 删除宝石
		/// </summary>
		/// <param name="gemID"></param>
		public void RemoveGem(long gemID)
		{
			if (gemDic.ContainsKey(gemID))
			{
				gemDic.Remove(gemID);
			}
		}

		public void RemoveGem(PBViewGem gem)
		{
			if (gemDic.ContainsKey(gem.id))
			{
				gemDic.Remove(gem.id);
			}
		}

		/// <summary>
		/// 批量新增宝石
		/// </summary>
		/// <param name="gems"></param>
		public void UpdateGems(List<PBViewGem> gems)
		{
			// Replaces the whole gem set, following the same duplicate rule as AddGem.
			gemDic.Clear();

			foreach (PBViewGem view in gems)
			{
				AddGem(view);
			}
		}

		/// <summary>
		/// 得到装备tips
		/// </summary>
		/// <returns></returns>
		public string GetEquipTips(long equipID)
		{
			if (equipDic.ContainsKey(equipID) == false)
			{
				// This placeholder text is returned when the id is not in equipDic. For an equip
				// held only in the user view, call the overload that takes the view.
				return "Not Found Equip";
			}

			PBViewEquip equipView = equipDic[equipID];
			return GetEquipTips(equipView);
		}

		public string GetEquipTips(PBViewEquip equipView)
		{
			string strEquipTips;
			PBEquipConf equipConf = App.Game.ConfigureMgr.GetEquipConf(equipView.gid);

			// Quality 1 to 5 picks the name color, and any other quality keeps the default white.
			string strColor = "FFFFFF";
			switch (equipConf.quality)
			{
				case 1:
					strColor = "FFFFFF";
					break;
				case 2:
					strColor = "4eff00";
					break;
				case 3:
					strColor = "1E90FF";
					break;
				case 4:
					strColor = "9400D3";
					break;
				case 5:
					strColor = "FF7F00";
					break;
				
			}

			// Each text span opens with a bracketed hex color and closes with "[-]". The lines are
			// the name, then the level, the type and, if present, the gem slot count.
			strEquipTips = "[" + strColor + "]" + equipConf.nameId + "[-]" + "\n";
			// The stored level starts at 0, so a level of 0 is shown as "Level 1".
			strEquipTips += "[FF7F00]Level" + "  " + (equipView.level + 1) + "[-]" + "\n";
			strEquipTips += "[8470FF]Type" + "  ";
			// Type codes follow ReBuildBagList; a type outside 1 to 4 adds no type name and its
			// "[8470FF]" span is not closed.
			if (equipConf.type == 1)
			{
				strEquipTips += "Weapon" + "[-]\n";
			}
			else if (equipConf.type == 2)
			{
                strEquipTips += "Armor" + "[-]\n";
			}
			else if (equipConf.type == 3)
			{
                strEquipTips += "Helmet" + "[-]\n";
			}
			else if (equipConf.type == 4)
			{
                strEquipTips += "Decorations" + "[-]\n";
			}

			// A gem slot line is added only when the config gives at least one slot.
			if (equipConf.gemSlot != 0)
			{
				strEquipTips += "[4eff00]" + "GemSlot " + "[-]" + " " + "[FFFFFF]" + equipConf.gemSlot + "[-]" + "\n";
			}

			if (equipView.slot0GidSpecified && equipView.slot0Gid != 0)
			{
				PBGemConf conf = App.Game.ConfigureMgr.GetGemConf(equipView.slot0Gid);
				if (conf != null)
				{
				}
			}

			if (equipView.slot1GidSpecified && equipView.slot1Gid != 0)
			{
				PBGemConf conf = App.Game.ConfigureMgr.GetGemConf(equipView.slot1Gid);
				if (conf != null)
				{
				}
			}

			if (equipView.slot2GidSpecified && equipView.slot2Gid != 0)
			{
				PBGemConf conf = App.Game.ConfigureMgr.GetGemConf(equipView.slot2Gid);
				if (conf != null)
				{
				}
			}

			if (equipView.slot3GidSpecified && equipView.slot3Gid != 0)
			{
				PBGemConf conf = App.Game.ConfigureMgr.GetGemConf(equipView.slot3Gid);
				if (conf != null)
				{
				}
			}

			return strEquipTips;
		}


		/// <summary>
		/// 得到宝石tips
		/// </summary>
		/// <param name="gemView"></param>
		/// <returns></returns>
		public string GetGemTips(PBViewGem gemView)
		{
			string gemTips;
			PBGemConf conf = App.Game.ConfigureMgr.GetGemConf(gemView.gid);
			// The name comes from nameId and the description from the config, and the text ends
			// without a trailing newline.
			gemTips = "[FFFFFF]" + conf.nameId + "[-]" + "\n";
            gemTips += "[1C86EE]" + conf.description + "[-]";
			return gemTips;
		}


		/// <summary>
		/// 得到道具物品Tips
		/// </summary>
		/// <param name="itemView"></param>
		/// <returns></returns>
		public string GetItemTips(PBViewItem itemView)
		{
			string strItemTips;
			PBItemConf itemConf = App.Game.ConfigureMgr.GetItemConf(itemView.gid);
			strItemTips = "[FFFFFF]" + itemConf.nameId + "[-]" + "\n";
			strItemTips += "[FF7F00]UseLevel" + "  " + itemConf.useLevel + "[-]" + "\n";
			// Shows only the count of the first sellPrice entry, so the config needs at least one
			// entry.
			strItemTips += "[4eff00]" + "SellPrice " + "[-]" + " " + "[FFFFFF]" + itemConf.sellPrice[0].count + "[-]" + "\n";
			// Only the description goes through MultilanguageMgr; the name is shown straight from
			// nameId.
			strItemTips += "[1C86EE]" + MultilanguageMgr.GetMutiText(itemConf.descId) + "[-]";
			return strItemTips;
		}
		

	}
}
