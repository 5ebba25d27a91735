/*
 * Shows one alliance-war report: a header comparing the player's side,
 * AllianceBattleReportDetailFrame.Self, with the opponent, plus four tabs for summary data,
 * events, own players and enemy players. Awake binds the UI references from an XData component.
 * InitUI fills the header and opens the events tab if the static RefreshOldData flag is set,
 * otherwise the data tab. Each tab method shows its own root and masks the other three buttons. It
 * fills its list only on first use, when the list's content holder has no children yet.
 */
using LittleEmpire2.GameLogic.UI;
using System.Collections;
using System;
using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.Base.InfiniteList;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using view;
using rpc;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.HttpMsgSender;

public class AllianceBattleReportDetailFrameWrapper : MonoBehaviour
{
    public LotteryItem LeftIcon;
	public UILabel LeftName;
	public UILabel LeftRank;
	public UILabel LeftScore;
	
	public LotteryItem RightIcon;
	public UILabel RightName;
	public UILabel RightRank;
	public UILabel RightScore;
	
	public InfiniteListPopulator listPopulatorData;
	public InfiniteListPopulator listPopulatorEvent;
	public InfiniteListPopulator listPopulatorMyArmy;
	public InfiniteListPopulator listPopulatorEmenyArmy;

	public GameObject MainDataRoot;
	public GameObject DataRoot;
	public GameObject EventRoot;
	public GameObject MyArmyRoot;
	public GameObject EnemyRoot;

	public GameObject DataButtonMask;
	public GameObject EventButtonMask;
	public GameObject MyArmyButtonMask;
	public GameObject EnemyButtonMask;

	void CloseUI()
	{
		App.Game.GUIFrameMgr.DeActive((int)GameFrameID.AllianceBattleReportDetailFrame, false);
	}

	void InitUI()
	{
		// Header values come from the static Self and Opponent snapshots and are set again on
		// every InitUI.
		LeftIcon.RefreshItemByGid(AllianceBattleReportDetailFrame.Self.icon, 0, 0);
		LeftName.text = AllianceBattleReportDetailFrame.Self.name;
		LeftRank.text = AllianceBattleReportDetailFrame.Self.rank.ToString();
		LeftScore.text = AllianceBattleReportDetailFrame.Self.score.ToString();

		RightIcon.RefreshItemByGid(AllianceBattleReportDetailFrame.Opponent.icon, 0, 0);
		RightName.text = AllianceBattleReportDetailFrame.Opponent.name;
		RightRank.text = AllianceBattleReportDetailFrame.Opponent.rank.ToString();
		RightScore.text = AllianceBattleReportDetailFrame.Opponent.score.ToString();

		// The flag is cleared after use, so later openings fall back to the data tab unless it is
		// set again.
		if (AllianceBattleReportDetailFrame.RefreshOldData)
		{
			EventCheck();

			AllianceBattleReportDetailFrame.RefreshOldData = false;
		}
		else
		{
			DataCheck();
		}
	}
	
	public void DataCheck()
	{
		// MainDataRoot is shown for both the data and event tabs and hidden for the two army tabs.
		MainDataRoot.SetActive(true);
		DataRoot.SetActive(true);
		EventRoot.SetActive(false);
		MyArmyRoot.SetActive(false);
		EnemyRoot.SetActive(false);

		// The selected tab's mask is off and the other three are on; every tab method keeps this
		// one-of-four pattern.
		DataButtonMask.SetActive(false);
		EventButtonMask.SetActive(true);
		MyArmyButtonMask.SetActive(true);
		EnemyButtonMask.SetActive(true);

		// The populator's first child holds the rows, so this needs that child to exist. If it
		// already has rows, the tab was built earlier and switching back does not rebuild it.
		if (listPopulatorData.transform.GetChild(0).childCount == 0)
		{
			ArrayList list = new ArrayList();
			// Each row pairs a caption with the own and the opponent value. This first row is
			// total attacks, wins plus losses: 5 wins and 3 losses give 8.
			list.Add(new ABdataItem.DataItem(MultilanguageMgr.GetMutiText("text_1178"), AllianceBattleReportDetailFrame.Self.attackWinCount + AllianceBattleReportDetailFrame.Self.attackLoseCount, AllianceBattleReportDetailFrame.Opponent.attackWinCount + AllianceBattleReportDetailFrame.Opponent.attackLoseCount, Color.white));
			// Channel values from 0–255 are divided by 255 into the 0–1 range Color uses. The win
			// and loss rows get tints; the rest are white.
			list.Add(new ABdataItem.DataItem(MultilanguageMgr.GetMutiText("text_1179"), AllianceBattleReportDetailFrame.Self.attackWinCount, AllianceBattleReportDetailFrame.Opponent.attackWinCount, new Color(255.0f / 255.0f, 121.0f / 255.0f, 62.0f / 255.0f)));
			list.Add(new ABdataItem.DataItem(MultilanguageMgr.GetMutiText("text_1180"), AllianceBattleReportDetailFrame.Self.attackLoseCount, AllianceBattleReportDetailFrame.Opponent.attackLoseCount, new Color(215.0f / 255.0f, 121.0f / 255.0f, 51.0f / 255.0f)));
			list.Add(new ABdataItem.DataItem(MultilanguageMgr.GetMutiText("text_1181"), AllianceBattleReportDetailFrame.Self.remainCount, AllianceBattleReportDetailFrame.Opponent.remainCount, Color.white));
			list.Add(new ABdataItem.DataItem(MultilanguageMgr.GetMutiText("text_1182"), AllianceBattleReportDetailFrame.Self.defenceTotalCount, AllianceBattleReportDetailFrame.Opponent.defenceTotalCount, Color.white));
			list.Add(new ABdataItem.DataItem(MultilanguageMgr.GetMutiText("text_1183"), AllianceBattleReportDetailFrame.Self.defenceWinCount, AllianceBattleReportDetailFrame.Opponent.defenceWinCount, new Color(255.0f / 255.0f, 121.0f / 255.0f, 62.0f / 255.0f)));
			list.Add(new ABdataItem.DataItem(MultilanguageMgr.GetMutiText("text_1184"), AllianceBattleReportDetailFrame.Self.totalHonor, AllianceBattleReportDetailFrame.Opponent.totalHonor, Color.white));
			// Average honor per player; playerCount must be non-zero on both sides for this row.
			list.Add(new ABdataItem.DataItem(MultilanguageMgr.GetMutiText("text_1185"), AllianceBattleReportDetailFrame.Self.totalHonor / AllianceBattleReportDetailFrame.Self.playerCount, AllianceBattleReportDetailFrame.Opponent.totalHonor / AllianceBattleReportDetailFrame.Opponent.playerCount, Color.white));

			listPopulatorData.InitTableView(list);
		}
	}

	public void EventCheck()
	{
		DataButtonMask.SetActive(true);
		EventButtonMask.SetActive(false);
		MyArmyButtonMask.SetActive(true);
		EnemyButtonMask.SetActive(true);

		MainDataRoot.SetActive(true);
		DataRoot.SetActive(false);
		EventRoot.SetActive(true);
		MyArmyRoot.SetActive(false);
		EnemyRoot.SetActive(false);
		if (listPopulatorEvent.transform.GetChild(0).childCount == 0)
		{
			ArrayList list = new ArrayList();
			// Events are listed in the order of AllianceBattleReportDetailFrame.Events.
			foreach (PBAllianceWarReportDetail.PBWarEvent item in AllianceBattleReportDetailFrame.Events)
			{
				list.Add(item);
			}
			listPopulatorEvent.InitTableView(list);
		}
	}
	
	public void MyArmyCheck()
	{
		DataButtonMask.SetActive(true);
		EventButtonMask.SetActive(true);
		MyArmyButtonMask.SetActive(false);
		EnemyButtonMask.SetActive(true);

		MainDataRoot.SetActive(false);
		DataRoot.SetActive(false);
		EventRoot.SetActive(false);
		MyArmyRoot.SetActive(true);
		EnemyRoot.SetActive(false);
		if (listPopulatorMyArmy.transform.GetChild(0).childCount == 0)
		{
			ArrayList list = new ArrayList();
			foreach (PBAllianceWarReportDetail.PBWarPlayer item in AllianceBattleReportDetailFrame.Self.players)
			{
				list.Add(item);
			}
			listPopulatorMyArmy.InitTableView(list);
			// Seven or fewer players turn scrolling off 0.1 s later: 7 players means disabled,
			// while 8 stays scrollable. This happens only on the first build, and nothing here
			// turns scrolling back on.
			if(list.Count <= 7)
			{
				Invoke("DisableMyArmyScroll", 0.1f);
			}
		}
	}

	public void DisableMyArmyScroll()
	{
		// Needs a UIScrollView on the populator's own object.
		listPopulatorMyArmy.GetComponent<UIScrollView>().enabled = false;
	}

	public void DisableEnemyScroll()
	{
		listPopulatorEmenyArmy.GetComponent<UIScrollView>().enabled = false;
	}

	public void EnemyArmyCheck()
	{
		DataButtonMask.SetActive(true);
		EventButtonMask.SetActive(true);
		MyArmyButtonMask.SetActive(true);
		EnemyButtonMask.SetActive(false);

		MainDataRoot.SetActive(false);
		DataRoot.SetActive(false);
		EventRoot.SetActive(false);
		MyArmyRoot.SetActive(false);
		EnemyRoot.SetActive(true);
		if (listPopulatorEmenyArmy.transform.GetChild(0).childCount == 0)
		{
			ArrayList list = new ArrayList();
			foreach (PBAllianceWarReportDetail.PBWarPlayer item in AllianceBattleReportDetailFrame.Opponent.players)
			{
				list.Add(item);
			}
			listPopulatorEmenyArmy.InitTableView(list);
			// Applies the same seven-player rule as MyArmyCheck to the opponent's players.
			if (list.Count <= 7)
			{
				Invoke("DisableEnemyScroll", 0.1f);
			}
		}
	}

    void Awake()
    {
        // Copies references from the XData component on the same object when present; otherwise
        // the inspector-assigned fields stay.
        XDataAllianceBattleReportDetailFrameWrapper XDataObj = GetComponent<XDataAllianceBattleReportDetailFrameWrapper>();
        if (XDataObj != null)
        {
            enabled = XDataObj.enabled;
            // Icon and list fields take the LotteryItem or InfiniteListPopulator on the referenced
            // object, adding one if absent. The root and mask objects are copied directly, nulls
            // included.
            if (XDataObj.LeftIcon != null)
            {
                LeftIcon = XDataObj.LeftIcon.gameObject.GetComponent<LotteryItem>();
                if (LeftIcon == null)
                {
                    LeftIcon = XDataObj.LeftIcon.gameObject.AddComponent<LotteryItem>();
                }
            }

            LeftName = XDataObj.LeftName;
            LeftRank = XDataObj.LeftRank;
            LeftScore = XDataObj.LeftScore;
            if (XDataObj.RightIcon != null)
            {
                RightIcon = XDataObj.RightIcon.gameObject.GetComponent<LotteryItem>();
                if (RightIcon == null)
                {
                    RightIcon = XDataObj.RightIcon.gameObject.AddComponent<LotteryItem>();
                }
            }

            RightName = XDataObj.RightName;
            RightRank = XDataObj.RightRank;
            RightScore = XDataObj.RightScore;
            if (XDataObj.listPopulatorData != null)
            {
                listPopulatorData = XDataObj.listPopulatorData.gameObject.GetComponent<InfiniteListPopulator>();
                if (listPopulatorData == null)
                {
                    listPopulatorData = XDataObj.listPopulatorData.gameObject.AddComponent<InfiniteListPopulator>();
                }
            }

            if (XDataObj.listPopulatorEvent != null)
            {
                listPopulatorEvent = XDataObj.listPopulatorEvent.gameObject.GetComponent<InfiniteListPopulator>();
                if (listPopulatorEvent == null)
                {
                    listPopulatorEvent = XDataObj.listPopulatorEvent.gameObject.AddComponent<InfiniteListPopulator>();
                }
            }

            if (XDataObj.listPopulatorMyArmy != null)
            {
                listPopulatorMyArmy = XDataObj.listPopulatorMyArmy.gameObject.GetComponent<InfiniteListPopulator>();
                if (listPopulatorMyArmy == null)
                {
                    listPopulatorMyArmy = XDataObj.listPopulatorMyArmy.gameObject.AddComponent<InfiniteListPopulator>();
                }
            }

            if (XDataObj.listPopulatorEmenyArmy != null)
            {
                listPopulatorEmenyArmy = XDataObj.listPopulatorEmenyArmy.gameObject.GetComponent<InfiniteListPopulator>();
                if (listPopulatorEmenyArmy == null)
                {
                    listPopulatorEmenyArmy = XDataObj.listPopulatorEmenyArmy.gameObject.AddComponent<InfiniteListPopulator>();
                }
            }

			MainDataRoot = XDataObj.MainDataRoot;
			DataRoot = XDataObj.DataRoot;
			EventRoot = XDataObj.EventRoot;
			MyArmyRoot = XDataObj.MyArmyRoot;
			EnemyRoot = XDataObj.EnemyRoot;

			DataButtonMask = XDataObj.DataButtonMask;
			EventButtonMask = XDataObj.EventButtonMask;
			MyArmyButtonMask = XDataObj.MyArmyButtonMask;
			EnemyButtonMask = XDataObj.EnemyButtonMask;
		}
    }
}
