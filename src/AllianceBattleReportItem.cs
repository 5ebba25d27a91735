/*
 * Displays one alliance war summary, with the player's own alliance on the left and the opponent
 * on the right. InitiateByData reads the own alliance's icon and name from the user data system
 * and takes ranks, scores, opponent details and start time from the report. It chooses win, lose
 * or draw markers by comparing the two scores. ViewThisBattleDetail requests the full report for
 * the stored war id, so it relies on InitiateByData having run.
 */
using UnityEngine;
using view;
using rpc;
using LittleEmpire2;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.Base.Util;
using System;

public class AllianceBattleReportItem : MonoBehaviour {
	/// <summary>
	/// Hidden from the inspector; Awake fills this from the XData component's icon object.
	/// </summary>
	[HideInInspector]
	public LotteryItem LeftIcon;
	public UILabel LeftName;
	public UILabel LeftRank;
	public UILabel LeftScore;
	public GameObject LeftWinObj;
	public GameObject LeftWinLose;
	public GameObject LeftPinLose;
	[HideInInspector]
	public LotteryItem RightIcon;
	public UILabel RightName;
	public UILabel RightRank;
	public UILabel RightScore;
	public GameObject RightWinObj;
	public GameObject RightWinLose;
	public GameObject RightPinLose;

	public UILabel BattleTime;

	private PBAllianceWarReportList.PBWarSimpleView report;
	
	
	void InitiateByData(object data) {
        report = (PBAllianceWarReportList.PBWarSimpleView)data;

		DataSysUser d=App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
		PBViewAllianceSimple our = d.ViewUser.alliance.allianceSimple;

		LeftIcon.RefreshItemByGid(our.icon, 0, 0);
		LeftName.text = our.allianceName;
		LeftRank.text = report.selfRank.ToString();
		LeftScore.text = report.selfScore.ToString();

		RightIcon.RefreshItemByGid(report.opponentIcon, 0, 0);
		RightName.text = report.opponentName;
		RightRank.text = report.opponentRank.ToString();
		RightScore.text = report.opponentScore.ToString();

		// A higher own score shows the win marker on the left and the lose marker on the right,
		// with both draw markers hidden.
		if(report.selfScore > report.opponentScore)
		{
			LeftWinObj.SetActive(true);
			LeftWinLose.SetActive(false);

			RightWinObj.SetActive(false);
			RightWinLose.SetActive(true);
			
			LeftPinLose.SetActive(false);
			RightPinLose.SetActive(false);
		}
		else if(report.selfScore < report.opponentScore)
		{
			LeftWinObj.SetActive(false);
			LeftWinLose.SetActive(true);

			RightWinObj.SetActive(true);
			RightWinLose.SetActive(false);
			
			LeftPinLose.SetActive(false);
			RightPinLose.SetActive(false);
		}
		else
		{
			LeftWinObj.SetActive(false);
			LeftWinLose.SetActive(false);

			RightWinObj.SetActive(false);
			RightWinLose.SetActive(false);
			
			LeftPinLose.SetActive(true);
			RightPinLose.SetActive(true);
		}
		// startTime is integer-divided by 1000 before conversion, so the remainder is dropped,
		// e.g. 1500999 becomes 1500.
		DateTime date = SysUtil.ServerLongToDateTime( report.startTime/1000 );
		// ToShortDateString keeps only the date, formatted by the current culture, and drops the
		// time of day.
		BattleTime.text = date.ToShortDateString().ToString();
		this.gameObject.SetActive(false);
        this.gameObject.SetActive(true);
    }
	
	public void ViewThisBattleDetail()
	{
		// Uses the war id from the report cached by the last InitiateByData.
		HttpAllianceSender.SendPBAllianceWarReportDetailMessage( report.warId );
	}
	
	void Awake () 
	{
		XDataAllianceBattleReportItem xCom = this.GetComponent< XDataAllianceBattleReportItem >();
		if( null != xCom )
		{
			this.enabled = xCom.enabled;
			// If the icon object has no LotteryItem, one is added, so LeftIcon is set whenever
			// xCom.LeftIcon is.
			if(null != xCom.LeftIcon)
			{
				LeftIcon = xCom.LeftIcon.gameObject.GetComponent<LotteryItem>();
				if(null == LeftIcon)
					LeftIcon = xCom.LeftIcon.gameObject.AddComponent<LotteryItem>();
			}
			this.LeftName = xCom.LeftName;
			this.LeftRank = xCom.LeftRank;
			this.LeftScore = xCom.LeftScore;
			this.LeftWinObj = xCom.LeftWinObj;
			this.LeftWinLose = xCom.LeftWinLose;
			this.LeftPinLose = xCom.LeftPinLose;
			
			// This is the same reuse-or-add step for the right icon.
			if(null != xCom.RightIcon)
			{
				RightIcon = xCom.RightIcon.gameObject.GetComponent<LotteryItem>();
				if(null == RightIcon)
					RightIcon = xCom.RightIcon.gameObject.AddComponent<LotteryItem>();
			}
			this.RightName = xCom.RightName;
			this.RightRank = xCom.RightRank;
			this.RightScore = xCom.RightScore;
			this.RightWinObj = xCom.RightWinObj;
			this.RightWinLose = xCom.RightWinLose;
			this.RightPinLose = xCom.RightPinLose;

			this.BattleTime = xCom.BattleTime;
		}
	}
	
}
