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
	/// Destroys every spawned row, keyed by user id, before a new list is built.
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
		// rewardCount must be set through SetRewardCount before this runs, or the value from the
		// last call is used.
		GetComponentInChildren<VipRewardItem>().InitVipRewardInfo(gid, rewardCount, 0, string.Empty);
		HttpAllianceSender.SendPBAllianceInstanceDropAppDetail(gid, delegate(PBBaseMessage req, PBBaseMessage msg)
		{
			if (msg.allianceInstanceDropAppDetail.commonResponse.success)
			{
				List<long> uid = msg.allianceInstanceDropAppDetail.response.uid;
				Logger.LogYellow("Alliance drop app detail, List count: " + uid.Count);
				int num = -1;
				PBViewUser viewUser = App.Game.DataSysMgr.DataSysUser.ViewUser;
				long id = viewUser.userInfo.id;
				for (int i = 0; i < uid.Count; i++)
				{
					long num2 = uid[i];
					GameObject gameObject = Object.Instantiate(ApplyItem);
					gameObject.SetActive(true);
					gameObject.transform.parent = Grid.transform;
					gameObject.transform.localPosition = Vector3.zero;
					gameObject.transform.localScale = Vector3.one;
					gameObject.GetComponent<AllianceInstanceRewardApplyItem>().InitAllianceInstanceRewardApplyItem(num2, gid, i);
					// Dictionary.Add throws if the same uid appears twice in the response.
					Objs.Add(num2, gameObject);
					// Keeps the index where the viewer's own uid first appears; -1 means the
					// viewer has not applied.
					if (num == -1 && num2 == id)
					{
						num = i;
					}
				}
				setRank(num);
				UIGrid component = Grid.GetComponent<UIGrid>();
				// Asks UIGrid to lay out the newly added children again.
				component.repositionNow = true;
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
		// The index counts from zero, so rank 0 is shown as "1".
		ApplyRank.text = (rank + 1).ToString();
		ApplyedObj.SetActive(true);
	}

	private void Awake()
	{
		XDataAllianceInstanceRewardApplyListFrameWrapper component = GetComponent<XDataAllianceInstanceRewardApplyListFrameWrapper>();
		if (component != null)
		{
			base.enabled = component.enabled;
			Grid = component.Grid;
			ApplyItem = component.ApplyItem;
			RewardIcon = component.RewardIcon;
			ApplyRank = component.ApplyRank;
			ApplyedObj = component.ApplyedObj;
		}
	}
}
