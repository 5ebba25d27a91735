/*
 * Lists the members who applied for an alliance instance reward and shows the viewer's place among
 * them. InitApplyList destroys the previous rows, draws the reward, then requests the applicant
 * ids for the gid. The callback clones ApplyItem under Grid for each id, keeps the clones in Objs
 * keyed by user id, and finds the viewer's index. SetRewardCount must run before InitApplyList for
 * the reward item to show the right count.
 */
using System.Collections.Generic;
using LittleEmpire2;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;
using rpc;
using UnityEngine;
using view;

public class AllianceInstanceRewardApplyListFrameWrapper : MonoBehaviour
{
	/// <summary>
	/// Keyed by applicant id; Dictionary.Add throws if the same id comes back twice in one
	/// response.
	/// </summary>
	public Dictionary<long, GameObject> Objs = new Dictionary<long, GameObject>();

	public GameObject Grid;

	public GameObject ApplyItem;

	public GameObject RewardIcon;

	public UILabel ApplyRank;

	public GameObject ApplyedObj;

	private int rewardCount = 0;

	private void Start()
	{
	}

	/// <summary>
	/// Unity's Destroy takes effect at the end of the frame, but the dictionary is emptied now so
	/// the next list starts empty.
	/// </summary>
	private void Clear()
	{
		if (Objs.Count != 0)
		{
			foreach (GameObject value in Objs.Values)
			{
				Object.Destroy(value);
			}
			Objs.Clear();
		}
	}

	private void Update()
	{
	}

	private void SetRewardCount(int count)
	{
		rewardCount = count;
	}

	private void InitApplyList(int gid)
	{
		Clear();
		GetComponentInChildren<VipRewardItem>().InitVipRewardInfo(gid, rewardCount, 0, string.Empty);
		HttpAllianceSender.SendPBAllianceInstanceDropAppDetail(gid, delegate(PBBaseMessage req, PBBaseMessage msg)
		{
			// On failure nothing is drawn, and the old rows have already been cleared.
			if (msg.allianceInstanceDropAppDetail.commonResponse.success)
			{
				List<long> uid = msg.allianceInstanceDropAppDetail.response.uid;
				Logger.LogYellow("Alliance drop app detail, List count: " + uid.Count);
				// -1 means the viewer is not in the list; only the first match is kept.
				int myRankIndex = -1;
				PBViewUser viewUser = App.Game.DataSysMgr.DataSysUser.ViewUser;
				long id = viewUser.userInfo.id;
				for (int i = 0; i < uid.Count; i++)
				{
					long applicantId = uid[i];
					GameObject applyItem = Object.Instantiate(ApplyItem);
					applyItem.SetActive(true);
					// Position is zeroed and scale set to one after parenting; the grid lays out
					// the rows once repositionNow is set below.
					applyItem.transform.parent = Grid.transform;
					applyItem.transform.localPosition = Vector3.zero;
					applyItem.transform.localScale = Vector3.one;
					applyItem.GetComponent<AllianceInstanceRewardApplyItem>().InitAllianceInstanceRewardApplyItem(applicantId, gid, i);
					Objs.Add(applicantId, applyItem);
					if (myRankIndex == -1 && applicantId == id)
					{
						myRankIndex = i;
					}
				}
				setRank(myRankIndex);
				UIGrid grid = Grid.GetComponent<UIGrid>();
				grid.repositionNow = true;
			}
		});
	}

	private void setRank(int rank)
	{
		if (rank == -1)
		{
			ApplyRank.text = "---";
			ApplyedObj.SetActive(false);
			return;
		}
		// The index is zero-based, so the first applicant shows as rank 1.
		ApplyRank.text = (rank + 1).ToString();
		ApplyedObj.SetActive(true);
	}

	private void Awake()
	{
		XDataAllianceInstanceRewardApplyListFrameWrapper xData = GetComponent<XDataAllianceInstanceRewardApplyListFrameWrapper>();
		if (xData != null)
		{
			base.enabled = xData.enabled;
			Grid = xData.Grid;
			ApplyItem = xData.ApplyItem;
			RewardIcon = xData.RewardIcon;
			ApplyRank = xData.ApplyRank;
			ApplyedObj = xData.ApplyedObj;
		}
	}
}
