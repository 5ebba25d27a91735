/*
 * Shows the reward preview for activity 1030. InitRussiaShareInfo first destroys any icons left
 * from an earlier call. It then fills the title and description and clones RewardIcon into
 * RewardGrid, once per reward of the config's first rule. Finally it schedules a delayed layout
 * pass. Awake copies the label, grid and icon references from an attached
 * XDataRussiaShareInfoFrameWrapper.
 */
using UnityEngine;
using System.Collections.Generic;
using LittleEmpire2;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic;

public class RussiaShareInfoFrameWrapper : MonoBehaviour {

    public UILabel Title;
    public UILabel Desc;

    public GameObject RewardIcon;
    public GameObject RewardGrid;

    /// <summary>
    /// Holds the clones keyed by position 0..n-1. It must be cleared before refilling, because
    /// Dictionary.Add throws on a repeated key.
    /// </summary>
    public Dictionary<int, GameObject> Objs = new Dictionary<int, GameObject>();
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void RewardClear()
    {
        if (Objs.Count == 0)
        {
            return;
        }

        foreach (GameObject obj in Objs.Values)
        {
            // Destroy only takes effect at the end of the frame, so the object is hidden first to
            // remove it from view at once.
            obj.SetActive(false);
            GameObject.Destroy(obj);
        }

        Objs.Clear();
    }
    void InitRussiaShareInfo()
    {
        this.RewardClear();

        DataSysUser user = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
        view.PBViewUserActivity activity = user.GetActivity(1030);
        userconfigs.PBActivityConf conf = user.GetActivityConf(1030);

        Title.text = GameLogicUtil.GetTitle(conf);
        Desc.text = GameLogicUtil.GetDesc(conf);


        int index = 0;
        foreach (view.PBViewReward reward in conf.rules[0].packageMessage.rewards)
        {
            GameObject obj = GameObject.Instantiate(RewardIcon);
            // After parenting, local position and scale are reset so each clone starts at the grid
            // origin at unit size, and the grid does the final placement.
            obj.transform.parent = RewardGrid.transform;
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            Objs.Add(index, obj);
            index++;
            VipRewardItem item = obj.GetComponent<VipRewardItem>();
            if (item == null)
            {
                item = obj.AddComponent<VipRewardItem>();
            }
            item.InitVipRewardInfo(reward.type, reward.count, reward.level, string.Empty);
            obj.SetActive(true);
        }

        this.InvalidatePanel();
    }

    private void InvalidatePanel()
    {
        // Invoke looks up the method by its name string, so renaming InvalidatePanelImpl stops it
        // running with no compile error. The 0.1 s delay means the grid is laid out after the
        // destroyed icons are gone.
        Invoke("InvalidatePanelImpl", 0.1f);
    }

    private void InvalidatePanelImpl()
    {
        RewardGrid.GetComponent<UIGrid>().repositionNow = true;
        UIScrollView sp = RewardGrid.transform.parent.gameObject.GetComponent<UIScrollView>();
        sp.ResetPosition();
    }

    void CloseShareInfo()
    {
		App.Game.GUIFrameMgr.DeActive((int)LittleEmpire2.GameLogic.UI.GameFrameID.RussiaShareInfoFrame, false);
    }

    void Awake()
    {
        XDataRussiaShareInfoFrameWrapper xData = GetComponent<XDataRussiaShareInfoFrameWrapper>();
        if (xData != null)
        {
            enabled = xData.enabled;

            Title = xData.Title;
            Desc = xData.Desc;
            RewardGrid = xData.RewardGrid;
            RewardIcon = xData.RewardIcon;
        }
    }

}
