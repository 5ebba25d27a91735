/*
 * Requests the overall damage ranking for an alliance-adventure level and shows it as a header
 * plus a grid of rows. The header holds the name, pass date and icon of the alliance in the reply.
 * InitDamageList sends the request, and its callback routes the alliance part to setFirstPassInfo
 * and the rank list to FillDamageList. FillDamageList clears old rows and clones the
 * DamagedItemObj template once per entry in AddDamageItem. Awake can take the UI references from a
 * sibling XData component.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.UI;
using rpc;
using LittleEmpire2.GameLogic.Data;
using view;

public class AllianceAdventurePersonRankFrameWrapper : MonoBehaviour
{
    public UIGrid Grid;
    public GameObject DamagedItemObj;
    public UILabel AllianceName;
    public UILabel KillTime;
    public LotteryItem Icon = null;

	void Start () 
	{
	
	}

    void Update()
    {

    }
	
	/// <summary>
	/// The grid is cleared before the ranking entries are added.
	/// </summary>
	public void InitDamageList(int LevelId) 
	{
		
        HttpAllianceSender.SendPBAllianceInstanceGetTotalRankMessage(LevelId, (req, res)=> {
            if (res != null) 
			{
				PBAllianceInstanceGetTotalRank response = res.allianceInstanceGetTotalRank;
                if (response.commonResponse.success) 
				{
					// The header and the list are handled separately: either can be null and the
					// other is still filled.
					if (response.response.alliance != null)
						setFirstPassInfo(response.response.alliance);
						
					if (response.response.rank != null)
						FillDamageList(response.response.rank);
                }
            }
        });
	}
	
	private void setFirstPassInfo(PBViewAllianceInstanceRank info)
	{
		this.AllianceName.text = info.allianceName;
		
		// passTime is divided by 1000 before SysUtil.ServerLongToDateTime converts it. The result
		// is then shifted to the device's local time zone and shown as year.month.day.
		DateTime tmpTime = SysUtil.ServerLongToDateTime(info.passTime / 1000);
        tmpTime = tmpTime.ToLocalTime();
		
		this.KillTime.text = tmpTime.ToString("yyyy.MM.dd");
		
		// Only the icon gid comes from the reply, and the other two arguments are fixed at zero.
		Icon.RefreshItemByGid(info.allianceIcon, 0, 0);
	}
	
	private void FillDamageList (List<PBViewAllianceInstancePersonRank> rank) {
        if (rank == null)
            return;

        for (int i = Grid.transform.childCount - 1; i >= 0; i--) {
            Transform child = Grid.transform.GetChild(i);
            // The template is skipped so that it survives the clear and can still be cloned.
            if (child.gameObject == DamagedItemObj)
                continue;
            NGUITools.Destroy(child.gameObject);
        }

        for (int i = 0; i < rank.Count; i++) {
            AddDamageItem(i, rank[i]);
        }
	}
	
	private void AddDamageItem(int idx, PBViewAllianceInstancePersonRank info) {
        var damageObj = UnityEngine.Object.Instantiate(DamagedItemObj);
        damageObj.SetActive(true);
        damageObj.transform.parent = Grid.transform;
        damageObj.transform.localPosition = Vector3.zero;
        damageObj.transform.localScale = Vector3.one;
        var args = new PersonRankItemArgs(idx, info);
        damageObj.SendMessage("InitPersonRankDamageItem", args);
        // Reposition and scroll reset run after every added row, not once after the whole list.
        Grid.repositionNow = true;
        UIScrollView item = Grid.transform.parent.gameObject.GetComponent<UIScrollView>();
        item.ResetPosition();
    }

    void Awake()
    {
        XDataAllianceAdventurePersonRankFrameWrapper dataController = this.GetComponent<XDataAllianceAdventurePersonRankFrameWrapper>();
        if (dataController != null)
        {
            this.enabled = dataController.enabled;
            this.Grid = dataController.Grid;
            this.DamagedItemObj = dataController.DamagedItemObj;
			
			this.AllianceName = dataController.AllianceName;
			this.KillTime = dataController.KillTime;

            this.enabled = dataController.enabled;
            // If the data component has an Icon, Icon is set to a LotteryItem on that same
            // GameObject, reusing one that is already there or adding a new one. Otherwise Icon
            // keeps its current value.
            if (dataController.Icon != null)
            {
                Icon = dataController.Icon.gameObject.GetComponent<LotteryItem>();
                if (Icon == null)
                {
                    Icon = dataController.Icon.gameObject.AddComponent<LotteryItem>();
                }
            }
        }
    }
}
