/*
 * Drives the arena panel: it ticks a reward countdown label once per second, builds the opponent
 * list, the top-ranking list and the arena shop by cloning template objects under their grids, and
 * fills the player's score, rank and power labels. A static flag on BattleListFrame switches the
 * panel between the regular arena and the cross-server view. That flag decides which data the
 * countdown and list items read, whether the refresh controls show, and which prepare flow opens.
 * Each list keeps its clones in a dictionary so its Clear method can destroy them before a
 * rebuild. Awake takes the serialized references from an XDataBattleListFrameWrapper component
 * when one is present.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.UnityEx;
namespace LittleEmpire2.GameLogic.UI
{
	public class BattleListFrameWrapper : MonoBehaviour
	{
		public UILabel RewardTime;
		public UILabel Score;
		public UILabel No;
		public UILabel Cost;
		public GameObject Grid;
		public GameObject BattleItemObj;
		public GameObject TopGrid;
		public GameObject TopItem;
		public UIGrid GridBattleShop;
		public GameObject BattleShopItemGO;
		public UILabel RefreshNeedGem;
		public UILabel Power;
		public GameObject RefreshBtn;
		public GameObject ShareBtn;
		/// <summary>
		/// Set only when AddBattleItem meets the player's own entry; InitUI shows it in the Power
		/// label, so it reads 0 if InitUI runs first.
		/// </summary>
		private int SelfPower;
		/// <summary>
		/// Maps each row's info object to its clone. Adding the same info twice throws.
		/// </summary>
		public Dictionary<BattleItemInfo,GameObject> Objs = new Dictionary<BattleItemInfo, GameObject>();
		public Dictionary<TopListItemInfo,GameObject> TopObjs = new Dictionary<TopListItemInfo, GameObject>();
		/// <summary>
		/// Shop clones keyed by shop gid.
		/// </summary>
		public Dictionary<int,GameObject> shopObjs = new Dictionary<int, GameObject>();
		private void Start()
		{
			// The method is invoked by name, 1 second after Start and then every second, so
			// renaming SetLeftTime silently stops the countdown.
			base.InvokeRepeating("SetLeftTime",1f,1f);
		}
		private void Update()
		{
		}
		private void SetLeftTime()
		{
			// In the cross-server view the remaining time comes from the user's cross-arena info
			// instead of the battle-list data system.
			if(!BattleListFrame.viewMulServerPvpHeros)
			{
				DataSysBattleList dataSysBattleList = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_BATTLELIST) as DataSysBattleList;
				this.RewardTime.text = SysUtil.SecToStr(dataSysBattleList.RewardLeftTime);
			}
			else
			{
				DataSysUser dataSysUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
				this.RewardTime.text = SysUtil.SecToStr(dataSysUser.ViewUser.crossArenaInfo.leftToArenaFinish);
			}
		}
		private void ClearBattleList()
		{
			// An empty list returns without touching anything.
			if(this.Objs.Count == 0)
			{
				return;
			}
			foreach(GameObject item in this.Objs.Values)
			{
				// Unity defers Destroy to the end of the frame, but the dictionary is emptied at
				// once, so a rebuild in the same frame starts clean.
				UnityEngine.Object.Destroy(item);
			}
			this.Objs.Clear();
		}
		private void ClearShopList()
		{
			if(this.shopObjs.Count == 0)
			{
				return;
			}
			foreach(GameObject item in this.shopObjs.Values)
			{
				UnityEngine.Object.Destroy(item);
			}
			this.shopObjs.Clear();
		}
		private void ClearTopList()
		{
			if(this.TopObjs.Count == 0)
			{
				return;
			}
			foreach(GameObject item in this.TopObjs.Values)
			{
				UnityEngine.Object.Destroy(item);
			}
			this.TopObjs.Clear();
		}
		private void ArenaShopExchangeReq(int gid)
		{
			HttpShopSender.BattleShopExchangeRequest(gid);
		}
		private void ShowRefreshBtn(bool Show)
		{
			if(Show)
			{
				this.RefreshBtn.SetActive(true);
			}
			else
			{
				this.RefreshBtn.SetActive(false);
			}
		}
		private void InitShopItemList()
		{
			this.ClearShopList();
			Dictionary<int,config.PBArenaShopConf> battleShopDic = App.Game.ConfigureMgr.GetBattleShopDic();
			DataSysUser dataSysUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
			// Indexes the player's purchases by gid so each shop entry can find its record.
			// ToDictionary throws if two records share a gid.
			Dictionary<int,view.PBViewUserBuyRecord> buyRecords = dataSysUser.ViewUser.buyRecord.ToDictionary((view.PBViewUserBuyRecord record) => record.gid);
			using(Dictionary<int,config.PBArenaShopConf>.Enumerator enumerator = battleShopDic.GetEnumerator())
			{
				while(enumerator.MoveNext())
				{
					KeyValuePair<int,config.PBArenaShopConf> entry = enumerator.Current;
					config.PBArenaShopConf shopConf = entry.Value;
					view.PBViewUserBuyRecord viewUserBuy = null;
					// A goods entry with no purchase record is passed on with a null record.
					if(buyRecords.ContainsKey(shopConf.gid))
					{
						viewUserBuy = buyRecords[shopConf.gid];
					}
					GameObject shopItemObject = UnityEngine.Object.Instantiate(this.BattleShopItemGO);
					shopItemObject.SetActive(true);
					// The clone is parented first and then reset, so it sits at the grid's local
					// origin before the grid lays it out.
					shopItemObject.transform.parent = this.GridBattleShop.transform;
					shopItemObject.transform.ResetLocalTRS();
					// Keyed by the config's gid rather than the dictionary key, so two configs
					// with the same gid throw here.
					this.shopObjs.Add(shopConf.gid, shopItemObject);
					BattleShopItem shopItem = shopItemObject.GetComponent<BattleShopItem>();
					shopItem.InitBattleShopItem(shopConf, viewUserBuy);
				}
			}
			// repositionNow makes the grid lay out its children on its next update. ResetPosition
			// then scrolls the view back to its start; the grid's parent must carry a
			// UIScrollView.
			this.GridBattleShop.repositionNow = true;
			this.GridBattleShop.transform.parent.gameObject.GetComponent<UIScrollView>().ResetPosition();
		}
		private void OnArenaLayout()
		{
			if(!BattleListFrame.viewMulServerPvpHeros)
			{
                // The prepare frame runs this callback when it finishes, which pushes the store
                // frame and flies the camera to the arena layout.
                FightHeroPrepareFrame.Instance.OpenFightHeroPrepare(delegate
                {
					App.Game.GUIFrameMgr.PushStoreFrame();
					BuildingState buildingState = App.Game.GameStateMgr.ActiveState as BuildingState;
					// The fly-to step is skipped when the active game state is not a
					// BuildingState.
					if(buildingState != null)
					{
						buildingState.FlyToArena(EBattle3DType.eArenaLayOut);
					}
                },
                FightHeroPrepareFrame.EPrepareType.eNormal, null);
			}
			else
			{
				// The static flag is set before opening so the prepare frame opens in its
				// cross-server mode.
				FightHeroPrepareFrame.viewMulServerPvpHeros = true;
                FightHeroPrepareFrame.Instance.OpenFightHeroPrepare(delegate
                {
					Battle3DState.EnterBattle(EBattle3DType.eCrossArenaDef, null, true);
                },
                FightHeroPrepareFrame.EPrepareType.eCrossArenaDef, null);
			}
		}
		private void AddCrossArenaTopItem(TopListItemInfo Info)
		{
			GameObject topItem = UnityEngine.Object.Instantiate(this.TopItem);
			topItem.SetActive(true);
			topItem.transform.parent = this.TopGrid.transform;
			topItem.transform.localPosition = Vector3.zero;
			topItem.transform.localScale = Vector3.one;
			// With RequireReceiver, Unity logs an error if no component on the clone handles
			// InitCrossArenaTopItemInfo.
			topItem.SendMessage("InitCrossArenaTopItemInfo", Info, SendMessageOptions.RequireReceiver);
			this.TopObjs.Add(Info, topItem);
		}
		private void AddTopItem(TopListItemInfo Info)
		{
			GameObject topItem = UnityEngine.Object.Instantiate(this.TopItem);
			topItem.SetActive(true);
			topItem.transform.parent = this.TopGrid.transform;
			topItem.transform.localPosition = Vector3.zero;
			topItem.transform.localScale = Vector3.one;
			topItem.SendMessage("InitTopItemInfo", Info, SendMessageOptions.RequireReceiver);
			this.TopObjs.Add(Info, topItem);
		}
		private void ResetTopItem()
		{
			UIGrid grid = this.TopGrid.GetComponent<UIGrid>();
			grid.repositionNow = true;
			this.TopGrid.transform.parent.gameObject.GetComponent<UIScrollView>().ResetPosition();
		}
		private void AddCrossArenaItem(BattleItemInfo Info)
		{
			GameObject battleItem = UnityEngine.Object.Instantiate(this.BattleItemObj);
			battleItem.SetActive(true);
			battleItem.transform.parent = this.Grid.transform;
			battleItem.transform.localPosition = Vector3.zero;
			battleItem.transform.localScale = Vector3.one;
			battleItem.SendMessage("InitCrossArenaItemInfo", Info, SendMessageOptions.RequireReceiver);
			this.Objs.Add(Info, battleItem);
			// Only the player's own row updates the header. In the cross-server view the Score
			// label shows the remaining fight count rather than a score.
			if(Info.Self)
			{
				DataSysUser dataSysUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
				this.Score.text = dataSysUser.ViewUser.crossArenaInfo.leftFightCount.ToString();
				// Ranks are zero-based, so rank 0 is shown as "1".
				this.No.text = (Info.opp.userSimple.rank + 1).ToString();
				// Records the player's row index on the frame.
				BattleListFrame.Instance.MyIndex = Info.Index;
			}
		}
		private void AddBattleItem(BattleItemInfo Info)
		{
			GameObject battleItem = UnityEngine.Object.Instantiate(this.BattleItemObj);
			battleItem.SetActive(true);
			battleItem.transform.parent = this.Grid.transform;
			battleItem.transform.localPosition = Vector3.zero;
			battleItem.transform.localScale = Vector3.one;
			battleItem.SendMessage("InitBattleItemInfo", Info, SendMessageOptions.RequireReceiver);
			this.Objs.Add(Info, battleItem);
			if(Info.Self)
			{
				DataSysUser dataSysUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
				this.Score.text = dataSysUser.ViewUser.arena.score.ToString();
				this.No.text = (Info.Opponent.pvpRank.rank + 1).ToString();
				// Here powerRank is used as the player's power value.
				this.SelfPower = Info.Opponent.powerRank;
				BattleListFrame.Instance.MyIndex = Info.Index;
			}
		}
		private void ResetBattleItem()
		{
			UIGrid grid = this.Grid.GetComponent<UIGrid>();
			grid.repositionNow = true;
			this.Grid.transform.parent.gameObject.GetComponent<UIScrollView>().ResetPosition();
		}
		private void InitUI()
		{
			if(!BattleListFrame.viewMulServerPvpHeros)
			{
				this.RefreshBtn.SetActive(true);
				this.Cost.gameObject.SetActive(true);
				string costText = MultilanguageMgr.GetMutiText("text_688");
				// The localized text's {0} placeholder is filled with the literal "2".
				costText = costText.Replace("{0}", "2");
				this.Cost.text = costText;
				this.RefreshNeedGem.text = App.Game.ConfigureMgr.Cfg.globalConf.arenaRefreshMojo.ToString();
				this.Power.text = this.SelfPower.ToString();
				DataSysUser dataSysUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
				// With no arena record, the score and rank labels keep whatever they held before.
				if(dataSysUser.ViewUser.arena != null)
				{
					this.Score.text = dataSysUser.ViewUser.arena.score.ToString();
					this.No.text = (dataSysUser.ViewUser.arena.rank + 1).ToString();
				}
			}
			else
			{
				// The cross-server view hides both the refresh button and the cost label.
				this.RefreshBtn.SetActive(false);
				this.Cost.gameObject.SetActive(false);
			}
		}
		private void Awake()
		{
			XDataBattleListFrameWrapper xData = base.GetComponent<XDataBattleListFrameWrapper>();
			if(xData != null)
			{
				// Copies the enabled state as well, so a disabled data component leaves this
				// wrapper disabled and its Start and Update never run.
				this.enabled = xData.enabled;
				this.RewardTime = xData.RewardTime;
				this.Score = xData.Score;
				this.No = xData.No;
				this.Cost = xData.Cost;
				this.Grid = xData.Grid;
				this.BattleItemObj = xData.BattleItemObj;
				this.TopGrid = xData.TopGrid;
				this.TopItem = xData.TopItem;
				// Assigns the same dictionary instance, so this wrapper and the data component
				// share one shop map. Objs and TopObjs are not copied.
				this.shopObjs = xData.shopObjs;
				this.GridBattleShop = xData.GridBattleShop;
				this.BattleShopItemGO = xData.BattleShopItemGO;
				this.RefreshNeedGem = xData.RefreshNeedGem;
				this.Power = xData.Power;
				this.RefreshBtn = xData.RefreshBtn;
				this.ShareBtn = xData.ShareBtn;
				if(this.ShareBtn != null)
				{
					// The share button starts hidden. It shows only when the global shareButton
					// flag is on and the user has the mojo-for-share activity config.
					this.ShareBtn.SetActive(false);
					if(App.Game.ConfigureMgr.Cfg.globalConf.shareButton)
					{
						DataSysUser dataSysUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
						userconfigs.PBActivityConf activityConf = dataSysUser.GetActivityConf((int)userconfigs.PBActivityConf.PBActivityType.GET_MOJO_FOR_SHARE);
						if(activityConf != null)
						{
							this.ShareBtn.SetActive(true);
						}
					}
				}
			}
		}
		public void OnRussiaShare()
		{
			// Shares under the GET_MOJO_FOR_SHARE activity type, the same type that decides in
			// Awake whether the share button is shown.
			GameLogicUtil.FacebookShare(userconfigs.PBActivityConf.PBActivityType.GET_MOJO_FOR_SHARE);
		}
	}
}
