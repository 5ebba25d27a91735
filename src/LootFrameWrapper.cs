/*
 * Builds and runs the loot screen. InitUI reads the user data system and configuration to pair
 * each lootable scroll and normal artifact with the user's fragments for it. It sorts those
 * entries, fills the infinite list, and loads the selected entry into the ArtifactCombiner. The
 * static currentCombineGid and currentCombineIndex carry the selection from one rebuild to the
 * next, and SelectArtifact keeps the list marks and the combiner in step with it.
 * SynthesisArtifact checks for fragments, sends the request and, on a response, plays the effects
 * and rebuilds everything after moveToCenterTime seconds. The frame also shows the grab protection
 * hours and a once-a-second war-avoid countdown, and lets the user buy or use the item
 * noWarItemGid.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using view;
using config;
using LittleEmpire2;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.UI;

public class LootFrameWrapper : MonoBehaviour
{
	/// <summary>
	/// Scene references. When an XDataLootFrameWrapper is present, Awake overwrites each of them
	/// with its matching field.
	/// </summary>
	public UIGrid ArtifactGrid;
	public UIGrid ArtifactCombineGrid;
	public GameObject ArtifactItem;
	public Transform ArtifactPanel;
	public Transform CombinePanel;
	public GameObject LeftTimeObject;
	public GameObject LeftTimeBackGround;
	public UILabel WarAvoidTimer;
	public GameObject CenterTex;
	public BoxCollider CombineButtonCollider;
	public GameObject arrowUp0;
	public GameObject arrowDown0;
	public GameObject arrowUp1;
	public GameObject arrowDown1;
	public UILabel LabelCost;
	public UILabel LabelGrabProtect;
	public UILabel currentPower;

	public GameObject effect;
	public ArtifactCombiner combiner;
	/// <summary>
	/// Start fills this with every ParticleSystem under effect, so PlayEffect must not run before
	/// Start.
	/// </summary>
	ParticleSystem[] particleSystem;
	/// <summary>
	/// InitUI looks this up on the parent of ArtifactGrid each time it runs. It renders the
	/// scrolling artifact list.
	/// </summary>
	LittleEmpire2.Base.InfiniteList.InfiniteListPopulator artListPopulator;

	private int totalItemCount = 6;

	private Dictionary<int, GameObject> artifactDic = new Dictionary<int, GameObject>();
	/// <summary>
	/// Maps a scroll or artifact gid to the combiner data built in the last InitUI. RefreshCombine
	/// only loads gids found here.
	/// </summary>
	private Dictionary<int, ArtifactCombiner.CombinerInfinitInitItem> combineDic = new Dictionary<int, ArtifactCombiner.CombinerInfinitInitItem>();
	/// <summary>
	/// Pairs each target gid with the owned fragments that build it. After InitUI sorts it, an
	/// entry's position becomes its list index. GetArtFragmentList searches it linearly.
	/// </summary>
	private List<KeyValuePair<int, List<PBViewArtifactFragment>>> artFragmentsList = new List<KeyValuePair<int, List<PBViewArtifactFragment>>>();
	/// <summary>
	/// List index to gid, filled in the same pass as combineDic, so both always hold the same
	/// entries.
	/// </summary>
	private Dictionary<int, int> indexToGidDic = new Dictionary<int, int>();
	/// <summary>
	/// Static, so the selected gid outlives this component. CloseLootUI resets it to 0, and InitUI
	/// uses it to find the entry's new index after sorting.
	/// </summary>
	public static int currentCombineGid = 0;
	public static int currentCombineIndex = 0;
	private int topArtIndex = 0;
	private int bottomArtIndex = 3;
	/// <summary>
	/// Seconds that SynthesisArtifactOver waits before it calls RefreshUIAfterCombine.
	/// </summary>
	private float moveToCenterTime = 1;
	
	
	/// <summary>
	/// ShowNoWar, BuyNoWarItem and UserNoWarItem use this gid for config, shop and bag lookups.
	/// </summary>
	private int noWarItemGid = 50000014;					// 免战牌GID

	

	/// <summary>
	/// 说明：此函数，被新手引导的合成粒子效果引用。被调用时，会重新逐个Play粒子效果，
	/// 不管合成按钮上的alpha值，从而实现了击打合成按钮，不断播放特效的完整过程。
	/// </summary>
	public void PlayEffect() {
		// Simulate(0) resets each system to its start, so Play replays the effect from the
		// beginning even if an earlier play is still running.
		for (int i = 0; i < particleSystem.Length; i++) {
			particleSystem[i].Simulate(0);
			particleSystem[i].Play();
		}
	}

	/// <summary>
	/// Shows the power one grab costs against the user's current power. For example, a cost of 5
	/// and power of 30 reads "5 / 30".
	/// </summary>
	void RefreshStamina()
	{
		DataSysUser data_user = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
		LabelCost.text = App.Game.ConfigureMgr.Cfg.globalConf.grabCostPower.ToString() + " / " + (data_user).ViewUser.power.ToString();
	}
	// 根据当前帧的所有数据，以及玩家的当前财富，为帧内各个物理资源赋值。
	void InitUI()
	{
		artListPopulator = ArtifactGrid.gameObject.transform.parent.gameObject.GetComponent<LittleEmpire2.Base.InfiniteList.InfiniteListPopulator>();

		RefreshStamina();
		DataSysUser data_user = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
		LabelCost.text = App.Game.ConfigureMgr.Cfg.globalConf.grabCostPower.ToString() + " / " + (data_user).ViewUser.power.ToString();
		// Builds today's date so the configured protection hours can be shifted by the user's
		// offsetInMinute.
		int year = System.DateTime.Now.Year;
	  	int month = System.DateTime.Now.Month;
		int day = System.DateTime.Now.Day;

		// The config value is in seconds of the day, and integer division keeps the whole hour, so
		// 7200 gives 2 and 9000 also gives 2. The value must stay below 86400, or the DateTime
		// constructor throws.
		int hourStart = App.Game.ConfigureMgr.Cfg.globalConf.grabProtectStartTime/3600;
		DateTime dtStart = new DateTime(year,month,day,hourStart,0,0 );
		// The offset can cross midnight, and only the resulting Hour is kept. For example, hour 23
		// plus 120 minutes displays as 01.
		dtStart = dtStart.AddMinutes(data_user.offsetInMinute );
		hourStart = dtStart.Hour;
		
		int hourEnd = App.Game.ConfigureMgr.Cfg.globalConf.grabProtectEndTime/3600;
		DateTime dtEnd = new DateTime(year,month,day,hourEnd,0,0 );
		dtEnd = dtEnd.AddMinutes(data_user.offsetInMinute );
		hourEnd = dtEnd.Hour;

		// Pads to two digits: 9 gives "09:00" and 14 gives "14:00".
		string hourStartString = hourStart < 10? "0"+hourStart + ":00" : hourStart + ":00";
		string hourEndString = hourEnd < 10? "0"+hourEnd + ":00" : hourEnd + ":00";
		LabelGrabProtect.text = string.Format( MultilanguageMgr.GetMutiText("text_633"), hourStartString,hourEndString );
		currentPower.text = data_user.ViewUser.power.ToString();		

		#region Artifact
		// Clears every per-build collection so that repeated calls, such as the rebuild after a
		// synthesis, start from nothing.
		combineDic.Clear();
		// 清空神器格子，由于此处为显示用的Panel，所以根据前端index重新排序->将之前可能存在的index最值信息清除，重新创建。
		artifactDic.Clear();
		artFragmentsList.Clear();
		indexToGidDic.Clear();


		// Normal artifacts lootable at the user's level plus scrolls from
		// GetCanLootScrollByLevel(0). Each list is sorted by gid, and the scrolls are placed
		// before the artifacts.
		List<int> artlist = App.Game.ConfigureMgr.GetCanLootArtifactByLevel(PBArtifactConf.PBArtifactType._PBArtType_Normal, data_user.ViewUser.level);
		List<int> scrollList = App.Game.ConfigureMgr.GetCanLootScrollByLevel(0);
		artlist.Sort(delegate(int a, int b) { return a - b; });// 根据int升序排序
		scrollList.Sort(delegate(int a, int b) { return a - b; });// 根据int升序排序
		scrollList.AddRange(artlist);
		// Seeds an empty fragment list for every target, so targets with no owned fragments still
		// get a list entry.
		foreach(int gid in scrollList)
		{
			artFragmentsList.Add(new KeyValuePair<int, List<PBViewArtifactFragment>>(gid,new List<PBViewArtifactFragment>()));
		}
		
		//初始化artFragmentsList，让他有等级的全神器GID和空碎片list

		foreach (PBViewArtifactFragment frag in data_user.ViewUser.heroArtFragments)
		{ 
			// Fragments with a zero count are ignored.
			if (frag.count == 0)
			{
				continue;
			}
			int gidTemp = 0;
			PBArtifactFragmentConf frag_conf = App.Game.ConfigureMgr.GetArtifactFragmentConf(frag.gid);
			// Fragments with no config are skipped. A non-scroll fragment is kept only when the
			// artifact it builds is a normal artifact. Every kept fragment is filed under
			// synthesisArtifactGid, the gid of what it builds.
			if (frag_conf != null)
			{
                if (frag_conf.type != (int)PBArtifactFragmentType._PBArtFragType_Scroll)
				{
					PBArtifactConf artifactConf = App.Game.ConfigureMgr.GetArtifactConf(frag_conf.synthesisArtifactGid);
					if (artifactConf.type != (int)PBArtifactConf.PBArtifactType._PBArtType_Normal)
					{
						continue;
					}
				}
				gidTemp = frag_conf.synthesisArtifactGid;

			}
			else
			{
				continue;
			}

			// Add frag to frag list which is used to synthesis artifact

			List<PBViewArtifactFragment> fList = GetArtFragmentList(gidTemp);
			if (fList == null)
			{
				fList = new List<PBViewArtifactFragment>();
				artFragmentsList.Add(new KeyValuePair<int,List<PBViewArtifactFragment>>(gidTemp,fList));
			}
			fList.Add(frag);
		}
		//再次按品质排序,从小到大，红色字体的在上面。
		int iArtIndex = 0;
		// The sort key is a scroll's quality, or an artifact's quality plus 10. For example,
		// quality 3 gives 3 for a scroll and 13 for an artifact, which keeps the two kinds in
		// separate bands while quality stays below 10.
		artFragmentsList.Sort(new CompareChain<KeyValuePair<int, List<PBViewArtifactFragment>>>(false).Add((KeyValuePair<int, List<PBViewArtifactFragment>> item) => { return ((GlobalType)item.Key).IsScroll() ? App.Game.ConfigureMgr.GetScrollConf(item.Key).quality : App.Game.ConfigureMgr.GetArtifactConf(item.Key).quality + 10; }, true));
		ArrayList artListData = new ArrayList();
		// Each entry's position is shared as its index by the combiner item, the list item and
		// indexToGidDic.
		foreach (KeyValuePair<int, List<PBViewArtifactFragment>> pair in artFragmentsList)
		{
			int artifactGid = pair.Key;
			List<PBViewArtifactFragment> artFragList = pair.Value;
			ArtifactCombiner.CombinerInfinitInitItem combinerItem = new ArtifactCombiner.CombinerInfinitInitItem();
			combinerItem.index = iArtIndex;
			combinerItem.artifactGid = artifactGid;
			combinerItem.fragmentList = artFragList;
			combinerItem.model = 0; // default display Artifact setting
			// A gid must appear only once in artFragmentsList, because Dictionary.Add throws on a
			// repeated key.
			combineDic.Add(artifactGid, combinerItem);
			LootArtifactItem.LootArtInfinitInitItem artListItem = new LootArtifactItem.LootArtInfinitInitItem();
			artListItem.index = iArtIndex;
			artListItem.maxCount = artFragmentsList.Count;
			artListItem.gid = artifactGid;
			artListItem.level = 0;
			// The count shown is the user's total of the finished artifact, not of its fragments.
			artListItem.count = data_user.GetMyArtifactTotalNum(artifactGid);
			artListData.Add(artListItem);

			indexToGidDic.Add(iArtIndex, artifactGid);

			// Finds the previously selected gid at its new sorted position. If it is no longer
			// listed, currentCombineIndex keeps its old value and is range-checked below.
			if (currentCombineGid == artifactGid)
			{
				currentCombineIndex = iArtIndex;
			}

			iArtIndex += 1;
		}
		
		#endregion

		// Keeps the selection while its index is in range, otherwise falls back to the first
		// entry; for example, with 5 entries an index of 7 becomes 0. With no entries, the
		// populator is not initialised.
		if (artListData.Count > currentCombineIndex)
		{
			artListPopulator.InitTableView(artListData, currentCombineIndex);
		}
		else if (artListData.Count > 0)
		{
			currentCombineIndex = 0;
			artListPopulator.InitTableView(artListData, 0);

		}

		// Reading the gid back from the index keeps currentCombineGid correct after a fallback to
		// index 0.
		if (indexToGidDic.Count > 0)
		{
			currentCombineGid = indexToGidDic[currentCombineIndex];
			RefreshCombine(indexToGidDic[currentCombineIndex]);
			Invoke("UpdateSelectedMark", 0.05f);
		}

		int nSubItemCount = artListData.Count;
		arrowUp1.SetActive(false);
		arrowDown1.SetActive(false);
		// The first pair of arrows appears only with more than 4 entries; the second pair is
		// always hidden here.
		bool bShowArrow = nSubItemCount > 4;
		arrowUp0.SetActive(bShowArrow);
		arrowDown0.SetActive(bShowArrow);

		UpdateWarAvoidItemTime();
		//刷新中间字，如果为0，则
		CenterTex.SetActive(0 == artListData.Count);
	}

	/// <summary>
	/// Returns the first list stored for gid, or null when no entry has that key.
	/// </summary>
	private List<PBViewArtifactFragment> GetArtFragmentList(int gid)
	{
		List<PBViewArtifactFragment> ret = null;

		foreach (KeyValuePair<int, List<PBViewArtifactFragment>> pair in artFragmentsList)
		{
			if (pair.Key == gid)
			{
				ret = pair.Value;
				break;
			}
		}
		return ret;
	}


	/// <summary>
	/// Runs through Invoke after moveToCenterTime. It rebuilds the whole frame, then re-enables the
	/// combine button that SynthesisArtifact disabled.
	/// </summary>
	void RefreshUIAfterCombine()
	{
		InitUI();
		CombineButtonCollider.enabled = true;
	}

	void Start()
	{
		// 得到所有的粒子效果Player，先初始化一边，后续的播放就通过PlayEffect函数来执行。
		particleSystem = effect.GetComponentsInChildren<ParticleSystem>();
		for (int i = 0; i < particleSystem.Length; i++) {
			particleSystem[i].Stop();
		}
	}
	
	/// <summary>
	/// Selecting the gid that is already selected does nothing, not even the click sound. Otherwise
	/// it updates the static selection, refreshes the marks and loads the combiner.
	/// </summary>
	public void SelectArtifact(int gid)
	{
		if (currentCombineGid == gid)
		{
			return;
		}
		App.SoundMgr.Play("clickbutton", false);

		currentCombineGid = gid;
		UpdateSelectedMark();

		RefreshCombine(gid);
	}
	public void RefreshCombine(int gid)
	{
		// Gids missing from the last InitUI are ignored, and the combiner keeps what it showed.
		if (combineDic.ContainsKey(gid)) {
            combiner.InitiateByData(combineDic[gid]);
		}
	}

	/// <summary>
	/// Only the gid is reset; currentCombineIndex keeps its value, and InitUI range-checks it on
	/// the next build.
	/// </summary>
	void CloseLootUI()
	{
		currentCombineGid = 0;
		App.Game.GUIFrameMgr.DeActive((int)GameFrameID.LootFrame, false);
	}
	void UpdateSelectedMark()
	{
		// BroadcastMessage calls a method named SelectArtifact on every component under
		// ArtifactGrid, passing the selected gid.
		ArtifactGrid.BroadcastMessage("SelectArtifact",currentCombineGid);
	}
	/// <summary>
	/// 合成按钮回调函数
	/// </summary>
	public void SynthesisArtifact()
	{
		if (CanThisArtifactBeSynthesis(currentCombineGid))
		{
			CombineButtonCollider.enabled = false;	// 合成过程中关闭交互

			// 发送合成神器请求
			HttpLootListSender.SendPBSynthesisArtifactRequest(
				currentCombineGid,
				delegate(rpc.PBSynthesisArtifactMessage response)
				{
					// The callback reads the static currentCombineGid when the response arrives. A
					// null response only re-enables the button; on success it stays disabled until
					// RefreshUIAfterCombine.
					if (response != null)
					{
						// 得到正确响应
						SynthesisArtifactOver(currentCombineGid);
						//反之，如果界面没打开，那么合成转化的碎片，则下次打开玩后才能刷新界面， 这样就会出现，玩家明明已经拥有碎片，为啥显示没有。
						if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.ArtifactSynthesisFrame))
						{
							LittleEmpire2.GameLogic.UI.ArtifactSynthesisFrame.Instance.CallWapperFunction("RefreshUIData", null);
						}
					}
					else
					{
						// 错误，给交互权限
						CombineButtonCollider.enabled = true;
					}
				}
			);
		}
		else
		{
			// Scrolls and artifacts show different localized toasts.
			if (((GlobalType)currentCombineGid).IsScroll())
			{
                UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_997"));//碎片不足
			}
			else
			{
                UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_638"));//碎片不足
			}
		}
	}
	/// <summary>
	/// Starts the combiner animation, schedules the full rebuild after moveToCenterTime and replays
	/// the effect at once. It then advances the newbie guide only when the guide's arrow targets
	/// ConfirmButton.
	/// </summary>
	void SynthesisArtifactOver(int gid)
	{
		App.SoundMgr.Play(LittleEmpire2.Base.Sound.AudioResources.levelup, false, false);
		combiner.SynthesisArtifact(gid);
		Invoke("RefreshUIAfterCombine", moveToCenterTime);
		PlayEffect();
		if (App.Game.NewbieGuideMgr.ActiveNewbieGuide != null)
		{
			// 如果合成完了，拿着神器退出去的话，不允许在走
			if (App.Game.NewbieGuideMgr.ActiveNewbieGuide.mArrow.mNameTarget == "ConfirmButton") {
				App.Game.NewbieGuideMgr.NextStep();
			}

		}
	}
	/// <summary>
	/// Collects the required fragment gids from the scroll's synthesisMaterialMap or the artifact's
	/// synConf. It returns false at the first one with no matching heroArtFragments entry. Only
	/// presence is checked, not counts, and an empty requirement list returns true.
	/// </summary>
	public bool CanThisArtifactBeSynthesis(int artifactGid)
	{
		List<int> fragGids = new List<int>();
		//得到神器碎片列表
		if (((GlobalType)artifactGid).IsScroll())
		{
			PBScrollConf scrollConf = App.Game.ConfigureMgr.GetScrollConf(artifactGid);
			foreach (PBScrollConf.PBScrollConfSynthesisConf pair in scrollConf.synthesisMaterialMap)
			{
				fragGids.Add(pair.gid);
			}
		}
		else
		{
			PBArtifactConf artifactConf = App.Game.ConfigureMgr.GetArtifactConf(artifactGid);
			foreach (PBArtifactSynthesisConf pair in artifactConf.synConf)
			{
				fragGids.Add(pair.gid);
			}

		}
		//判断是否符合合成条件
		DataSysUser data_user = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
		foreach (int fragmentGid in fragGids)
		{
			int iIndexFind = data_user.ViewUser.heroArtFragments.FindIndex(
				delegate(PBViewArtifactFragment fragment)
				{
					return fragment.gid == fragmentGid;
				}
			);
			if (iIndexFind == -1)
			{
				return false;
			}
		}
		return true;
	}
	/// <summary>
	/// Opens the common dialog for noWarItemGid, showing the shop price in mojo and the owned
	/// unused count. The price turns red when the user's mojo is at or below it; for example, mojo
	/// 100 against a cost of 100 shows red. The two handlers are BuyNoWarItem and UserNoWarItem.
	/// </summary>
	public void ShowNoWar()
	{
		DataSysUser data_user = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
		DataSysItem data_sys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ITEM) as DataSysItem;

		PBItemConf itemConf = App.Game.ConfigureMgr.GetItemConf(noWarItemGid);

		string btnLeftText = MultilanguageMgr.GetMutiText("text_452");
		string btnRightText = MultilanguageMgr.GetMutiText("text_453");

		DataSysShop dataShop = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_SHOP) as DataSysShop;
		PBStoreConf strConf = App.Game.ConfigureMgr.GetStoreItemConf(noWarItemGid, 0);

		int cost = dataShop.CalSingleShopItemMojo(noWarItemGid);

		UICommon.ShowCommonDlg(MultilanguageMgr.GetMutiText("text_627"), false,
			"icon_mojo",
			itemConf.icon,
			data_user.ViewUser.mojo <= cost ? "[ff0000]" + cost : "[ffffff]" + cost,
			data_sys.GetUnUsedItemCount(noWarItemGid).ToString(),
			btnLeftText,
			btnRightText,
			string.Empty,
			null,
			new DialogFeature1EventHandler(BuyNoWarItem),
			new DialogFeature2EventHandler(UserNoWarItem)
		);
	}
	/// <summary>
	/// Shows a toast and stops when ShopFrame reports no purchases left. Otherwise it sends the buy
	/// request for noWarItemGid through HttpItemSender.
	/// </summary>
	public void BuyNoWarItem()
	{
		DataSysUser data_user = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
		PBStoreConf StoreItemConf = App.Game.ConfigureMgr.GetStoreItemConf(noWarItemGid, 0);
		int costNum = StoreItemConf.dailyQuantity;
		if( ShopFrame.Instance.GetMaxBuyNumber(noWarItemGid) <= 0 )
		{
			
			UICommon.ShowToast( MultilanguageMgr.GetMutiText("text_1474"));
			return;
		}
		
		// 购买
		HttpItemSender.SendBuyItemRequset(
			noWarItemGid,
			0,
			1,
			0
		);
	}
	/// <summary>
	/// Needs an unused item with a positive count. The common dialog stays open when the item is
	/// missing and closes once the item is used through BagFrame.BagUseItem.
	/// </summary>
	public void UserNoWarItem()
	{
		DataSysUser data_user = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
		PBViewItem usedItem = data_user.GetUnUsedItem(noWarItemGid);
		if (usedItem == null || usedItem.count <= 0)
		{
			UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_655"));
			return;
		}
		BagFrame.BagUseItem(usedItem);
		App.Game.GUIFrameMgr.DeActive((int)GameFrameID.CommonDialogFrame, false);
	}
	/// <summary>
	/// Returns the first nonzero count in buyCosts, or 0 when the list is empty or every count is
	/// zero.
	/// </summary>
	private int GetCost(PBStoreConf Conf)
	{
		foreach (PBConfReward costTemp in Conf.buyCosts)
		{
			if (costTemp.count != 0)
			{
				return costTemp.count;
			}
		}
		return 0;
	}
	/// <summary>
	/// CancelInvoke runs first so that repeated InitUI calls do not stack a second repeating
	/// countdown, which would subtract time twice per second.
	/// </summary>
	void UpdateWarAvoidItemTime()
	{
		if (DataSysUser.WarAvoidLeftTimeSeconds > 0)
		{
			CancelInvoke("MinusOneSecond_WarAvoid");
			InvokeRepeating("MinusOneSecond_WarAvoid", 0.01f, 1f);
			LeftTimeObject.SetActive(true);
			LeftTimeBackGround.SetActive(true);
		}
		else
		{
			CancelInvoke("MinusOneSecond_WarAvoid");
			WarAvoidTimer.text = string.Empty;
			LeftTimeObject.SetActive(false);
			LeftTimeBackGround.SetActive(false);
		}
	}
	/// <summary>
	/// Works on static DataSysUser state. Each tick subtracts the whole real seconds since
	/// WarAvoidPreviousSyncTime, and at least 1. For example, 2.7 seconds subtracts 2, and the
	/// fraction is dropped because the sync time moves to now. At zero or below it stops and hides
	/// the timer.
	/// </summary>
	void MinusOneSecond_WarAvoid()
	{
		if (DataSysUser.WarAvoidLeftTimeSeconds <= 0)
		{
			CancelInvoke("MinusOneSecond_WarAvoid");
			WarAvoidTimer.text = string.Empty;
			LeftTimeObject.SetActive(false);
			LeftTimeBackGround.SetActive(false);
		}
		else
		{
			float deltaTime = Time.realtimeSinceStartup - DataSysUser.WarAvoidPreviousSyncTime;
			DataSysUser.WarAvoidPreviousSyncTime = Time.realtimeSinceStartup;
			int deltaSeconds = (int)deltaTime;
			DataSysUser.WarAvoidLeftTimeSeconds -= deltaSeconds < 1 ? 1 : deltaSeconds;
			WarAvoidTimer.text = LittleEmpire2.Base.Util.SysUtil.ParseSecondsToTime(DataSysUser.WarAvoidLeftTimeSeconds);
		}
	}

	void OpenArtifactSynFrame()
	{
		App.Game.GUIFrameMgr.Active((int)GameFrameID.ArtifactSynthesisFrame);
	}

	// 类初始化函数，获取并初始化XData序列化数据
	void Awake()
	{
		var xdata = GetComponent<XDataLootFrameWrapper>();
		if (xdata != null)
		{
			enabled = xdata.enabled;
			ArtifactGrid = xdata.ArtifactGrid;
			ArtifactCombineGrid = xdata.ArtifactCombineGrid;
			ArtifactItem = xdata.ArtifactItem;
			ArtifactPanel = xdata.ArtifactPanel;
			CombinePanel = xdata.CombinePanel;
			LeftTimeObject = xdata.LeftTimeObject;
			LeftTimeBackGround = xdata.LeftTimeBackGround;
			WarAvoidTimer = xdata.WarAvoidTimer;
			CenterTex = xdata.CenterTex;
			CombineButtonCollider = xdata.CombineButtonCollider;
			arrowUp0 = xdata.arrowUp0;
			arrowDown0 = xdata.arrowDown0;
			arrowUp1 = xdata.arrowUp1;
			arrowDown1 = xdata.arrowDown1;
			LabelCost = xdata.LabelCost;
			LabelGrabProtect = xdata.LabelGrabProtect;
			currentPower = xdata.currentPower;
			effect = xdata.effect;
			// The combiner is taken from xdata.combiner's GameObject, and an ArtifactCombiner is
			// added there if it lacks one. Without xdata.combiner, the serialized value stays.
			if(xdata.combiner != null)
			{
				combiner = xdata.combiner.gameObject.GetComponent<ArtifactCombiner>();
				if(combiner == null)
					combiner = xdata.combiner.gameObject.AddComponent<ArtifactCombiner>();
			}
		}
	}

}
