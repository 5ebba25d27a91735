/*
 * Shows the player's VIP level, charge progress to the next level and the gift bag of a browsable
 * level. UpdateVipInfo reads the user data, sets the labels and progress bar, and points curVipIdx
 * at the player's level. The left and right handlers move that index within 0 to MaxVipLevel, and
 * ShowCurVipInfo rebuilds the reward list for it from configuration. OnBuy checks the bought state
 * and mojo before sending a purchase request for the shown level.
 */
using config;
using LittleEmpire2;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.UI;
using System.Collections.Generic;
using UnityEngine;
using view;

public class VipInfoWrapper : MonoBehaviour
{
    /// <summary>
    /// Highest zero-based level, displayed as 16 because the labels add 1.
    /// </summary>
    const int MaxVipLevel = 15;
    public UILabel CurVip;
    public UISprite Vip;
    public UILabel NextVip;
    public UILabel DiamondToNextVip;
    public UILabel VipDesc;

    public UILabel CurVipLab;
    public UILabel RewardCost;
    public UILabel RewardName;
    public UILabel Progress;

    public GameObject RewardGrid;
    public GameObject RewardItem;
    public GameObject BuyBtn;
    public GameObject BtnLight; 
    public GameObject VipBar;
    public GameObject NeedHideVip1;
    public GameObject NeedHideVip2;

    /// <summary>
    /// Zero-based VIP level being browsed; labels show it plus 1.
    /// </summary>
    int curVipIdx;

    /// <summary>
    /// Reward rows created by ShowCurVipInfo, keyed by their order; Awake may replace this with the
    /// dictionary held by the data component.
    /// </summary>
    public Dictionary<int, GameObject> Objs = new Dictionary<int, GameObject>();

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnVipLeft()
    {
        curVipIdx--;
        if(curVipIdx<0)
        {
            curVipIdx = 0;
        }
        ShowCurVipInfo();
		App.SoundMgr.Play(LittleEmpire2.Base.Sound.AudioResources.clickbutton, false, false);
    }

    void OnVipRight()
    {
        curVipIdx++;
        if (curVipIdx > MaxVipLevel)
        {
            curVipIdx = MaxVipLevel;
        }
        ShowCurVipInfo();
		App.SoundMgr.Play(LittleEmpire2.Base.Sound.AudioResources.clickbutton, false, false);
    }


    void ShowCurVipInfo()
    {
        PBVipConf vip = App.Game.ConfigureMgr.GetVipConf(curVipIdx);
        // A missing config entry logs the index and leaves the previous rewards on screen.
        if (vip == null)
        {
            Logger.LogError(curVipIdx);
            return;
        }
        VipDesc.text = MultilanguageMgr.GetMutiText(vip.displayInfo);
        // CurVipLab shows the one-based level while RewardName gets the raw index.
        CurVipLab.text = (curVipIdx+1).ToString();
        RewardName.text = curVipIdx.ToString();
        RewardCost.text = vip.giftBagPrice.ToString();

        // Old rows are destroyed first, so Objs.Add, which counts keys up from 0, does not meet
        // duplicate keys.
        VipRewardClear();

        int cnt = 0;
        List<view.PBViewReward> rewards = App.Game.ConfigureMgr.ConvertToViewReward(vip.giftRewards);
        
        foreach(PBViewReward reward in rewards)
        {
                GameObject obj = Instantiate(RewardItem);
                obj.transform.parent = RewardGrid.transform;
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one;
                Objs.Add(cnt,obj);

                cnt++;

                obj.SetActive(true);
                obj.GetComponent<VipRewardItem>().InitVipRewardInfo(reward.type, reward.count, reward.level, string.Empty);
        }
        // The grid lays out the new children on its next update rather than at once.
        RewardGrid.GetComponent<UIGrid>().repositionNow = true;

        InvalidatePanel();
    }

    void InvalidatePanel()
    {
        // Delays the panel refresh by 0.01 seconds through Invoke, which needs the method name as
        // a string.
        Invoke("InvalidatePanelImpl", 0.01f);
    }

    void InvalidatePanelImpl()
    {
        RewardGrid.transform.parent.gameObject.GetComponent<UIPanel>().SetDirty();
    }

    void VipRewardClear()
    {
        if(Objs.Count==0)
        {
            return;
        }

        foreach(GameObject obj in Objs.Values)
        {
            Destroy(obj);
        }
        Objs.Clear();
    }

    public void UpdateVipInfo()
    {
        DataSysUser _dataUser = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);

        CurVip.text =(_dataUser.ViewUser.vip.vipLevel+1).ToString();

        curVipIdx = _dataUser.ViewUser.vip.vipLevel;
        // At the top level there is no next level, so the bar and next-level parts are hidden and
        // the next-level config is not read.
        if (curVipIdx == MaxVipLevel)
        {
            ShowCurVipInfo();
            VipBar.SetActive(false);
            NeedHideVip1.SetActive(false);
            NeedHideVip2.SetActive(false);
            return;
        }
        VipBar.SetActive(true);
        NeedHideVip1.SetActive(true);
        NeedHideVip2.SetActive(true);
        CurVip.text = (_dataUser.ViewUser.vip.vipLevel + 1).ToString();
        NextVip.text = (_dataUser.ViewUser.vip.vipLevel + 2).ToString();
        curVipIdx = _dataUser.ViewUser.vip.vipLevel;

        ShowCurVipInfo();
        

        PBVipConf confNext = App.Game.ConfigureMgr.GetVipConf(_dataUser.ViewUser.vip.vipLevel + 1);
        // Diamonds still to charge; a next threshold of 1000 with 300 charged shows 700.
        int needChargeToNext = confNext.diamondCount - _dataUser.ViewUser.vip.chargeCount;
        DiamondToNextVip.text = MultilanguageMgr.GetMutiText("text_579").Replace("{0}", needChargeToNext.ToString());

        PBVipConf conf = App.Game.ConfigureMgr.GetVipConf(_dataUser.ViewUser.vip.vipLevel); 
        int nextCharge =  confNext.diamondCount;
        Progress.text = _dataUser.ViewUser.vip.chargeCount.ToString() + "/" + nextCharge.ToString();
        // Bar fill is the charged amount over the next threshold, so 300/1000 gives an x scale of
        // 0.3; the current level's threshold is not subtracted.
        float process = _dataUser.ViewUser.vip.chargeCount / (float)nextCharge;
        Vip.gameObject.transform.localScale = new Vector3(process, 1.0f, 1.0f); 
    }

    //Buy Status 0 不能购买 1  可以 2 已购买
    int GetBuyType(int Lv)
    {
        // Returns 0 below level Lv and 1 once it is reached; a match in buyRewardLevel gives 2,
        // which wins over the level check.
        int result = 0;
        DataSysUser dataUser = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
        if (dataUser.ViewUser.vip.vipLevel >= Lv)
        {
            result = 1;
        }
        foreach (int item in dataUser.ViewUser.vip.buyRewardLevel)
        {
            if (Lv == item)
            {
                result = 2;
            }
        }
        return result;
    }

    //购买按钮
    void OnBuy()
    {
        // Only an already bought level stops here; a level above the player's still goes on to the
        // mojo check.
        int type = GetBuyType(curVipIdx);
        if (type == 2)
        {
            return;
        }
        DataSysUser dataUser = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
        PBVipConf conf = App.Game.ConfigureMgr.GetVipConf(curVipIdx);
        //货币不足
        if (dataUser.ViewUser.mojo < conf.giftBagPrice)
        {
            // With too little mojo the shop frame handles it and no request is sent.
            ShopFrame.Instance.DealInsufficientMojo();
        }
        else
        {
            HttpShopSender.BuyVipRequest(curVipIdx);
        }
    }

    void Awake()
    {
        // Copies the references, the enabled flag and the Objs dictionary from an
        // XDataVipInfoWrapper on the same object, when present.
        XDataVipInfoWrapper data = GetComponent<XDataVipInfoWrapper>();
        if (data != null)
        {
            enabled = data.enabled;
            CurVip = data.CurVip;
            Vip = data.Vip;
            NextVip = data.NextVip;
            DiamondToNextVip = data.DiamondToNextVip;
            VipDesc = data.VipDesc;
            CurVipLab = data.CurVipLab;
            RewardCost = data.RewardCost;
            RewardName = data.RewardName;
            Progress = data.Progress;
            RewardGrid = data.RewardGrid;
            RewardItem = data.RewardItem;
            BuyBtn = data.BuyBtn;
            BtnLight = data.BtnLight;
            Objs = data.Objs;
            VipBar = data.VipBar;
            NeedHideVip1 = data.NeedHideVip1;
            NeedHideVip2 = data.NeedHideVip2;
        }
    }

}
