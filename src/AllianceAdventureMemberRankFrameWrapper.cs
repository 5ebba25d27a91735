/*
 * Requests the member damage ranking for the current alliance-adventure instance and rebuilds a
 * grid of rows from it. InitDamageList sends the request. Its callback passes the rank list to
 * FillDamageList, which removes the old rows and calls AddDamageItem once per entry. Each row is a
 * copy of the DamagedItemObj template that sets itself up through SendMessage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.UI;
using rpc;
using LittleEmpire2.GameLogic.Data;

public class AllianceAdventureMemberRankFrameWrapper : MonoBehaviour
{
    public UIGrid Grid;
    public GameObject DamagedItemObj;

	void Start () 
	{
	
	}

    void Update()
    {

    }
	
	/// <summary>
	/// The grid is cleared before the ranking entries are added.
	/// </summary>
	public void InitDamageList() 
	{
		// The instance id is read from the shared AllianceAdventureFrame singleton, so that frame
		// must exist before this is called.
		int instId = AllianceAdventureFrame.Instance.InstanceId;
		Logger.LogYellow("MemberRank request instid = "+ instId);
        HttpAllianceSender.SendPBAllianceInstanceGetMemberRankMessage(instId, (req, res)=> {
            // A null reply or an unsuccessful response leaves the current rows untouched.
            if (res != null) 
			{
				PBAllianceInstanceGetMemberRank response = res.allianceInstanceGetMemberRank;
                if (response.commonResponse.success) 
				{
					FillDamageList(response.response.memberRank);
					Logger.LogYellow("Member rank count: " + response.response.memberRank.Count);
                }
            }
        });
	}
	
	private void FillDamageList (List<view.PBViewAllianceInstanceMemberRank> rank) {
        if (rank == null)
            return;

        for (int i = Grid.transform.childCount - 1; i >= 0; i--) {
            Transform child = Grid.transform.GetChild(i);
            // The template stays under the grid so later calls can still clone it.
            if (child.gameObject == DamagedItemObj)
                continue;
            NGUITools.Destroy(child.gameObject);
        }

        for (int i = 0; i < rank.Count; i++) {
            AddDamageItem(i, rank[i]);
        }
	}
	
	private void AddDamageItem(int idx, view.PBViewAllianceInstanceMemberRank info) {
        var damageObj = UnityEngine.Object.Instantiate(DamagedItemObj);
        damageObj.SetActive(true);
        damageObj.transform.parent = Grid.transform;
        damageObj.transform.localPosition = Vector3.zero;
        damageObj.transform.localScale = Vector3.one;
        var args = new MemberRankItemArgs(idx, info);
        // SendMessage calls InitMemberRankDamageItem on each component of the clone that defines
        // it, passing the row index and entry.
        damageObj.SendMessage("InitMemberRankDamageItem", args);
        Grid.repositionNow = true;
        UIScrollView item = Grid.transform.parent.gameObject.GetComponent<UIScrollView>();
        item.ResetPosition();
    }

    void Awake()
    {
        XDataAllianceAdventureMemberRankFrameWrapper dataController = this.GetComponent<XDataAllianceAdventureMemberRankFrameWrapper>();
        if (dataController != null)
        {
            this.enabled = dataController.enabled;
            this.Grid = dataController.Grid;
            this.DamagedItemObj = dataController.DamagedItemObj;
        }
    }
}
