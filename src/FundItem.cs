/*
 * Shows one level of the fund activity with its reward and a button. InitFundItem stores the index
 * and a zero-based level and sets the button state. SentFund finds the user's FUND activity and
 * requests its reward for that level, playing a click sound in every case. Awake copies widget
 * references from a sibling XDataFundItem.
 */
using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.Base.Sound;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LBC = LittleEmpire2.Base.Sound.AudioResources;
using view;

public class FundItem : MonoBehaviour
{
    public UILabel RewardMojo=null;
    public UILabel Lv = null;

    public GameObject Btn=null;//0领取
    public GameObject GotBtn = null;//已领取

    private int FundIdx;
    private int Level;

  
    // Use this for initialization
    void Start()
    {

    }

    public void InitFundItem(int idx, int lv, int got, int reward)
    {
        FundIdx = idx;
        // Level is kept zero-based, e.g. lv 5 is sent as 4 in the reward request.
        this.Level = lv - 1;
        SetBtnState(this.Btn, got);

        Lv.text = MultilanguageMgr.GetMutiText("text_1224").Replace("{0}", lv.ToString());
        RewardMojo.text = reward.ToString();
    }

    /// <summary>
    /// State 0 shows Btn with its collider off so it ignores clicks. State 1 shows it clickable
    /// with a different text. Any other value hides it and shows GotBtn instead.
    /// </summary>
    private void SetBtnState(GameObject Btn, int State)
    {
        if (State == 0)
        {
            Btn.SetActive(true);
            Btn.GetComponent<BoxCollider>().enabled = false;
            Btn.GetComponentInChildren<UILabel>().text = MultilanguageMgr.GetMutiText("text_1015");
            GotBtn.SetActive(false);

        }
        else if (State == 1)
        {
            Btn.SetActive(true);
            Btn.GetComponent<BoxCollider>().enabled = true;
            Btn.GetComponentInChildren<UILabel>().text = MultilanguageMgr.GetMutiText("text_581");
            GotBtn.SetActive(false);
        }
        else
        {
            Btn.SetActive(false);
            GotBtn.SetActive(true);
        }
    }
    // Update is called once per frame
    void Update()
    {
        
    }

    public void SentFund()
    {
        DataSysUser dataSysProxy = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
        view.PBViewUserActivity activity = dataSysProxy.GetActivity((int)userconfigs.PBActivityConf.PBActivityType.FUND);
        // Without a FUND activity no request is sent, but the sound still plays.
        if (activity != null)
        {
            HttpShopSender.GetActivityRewardRequest(activity.activityId, Level);
        }
        App.SoundMgr.Play(LittleEmpire2.Base.Sound.AudioResources.clickbutton, false, false, 1.0f);
    }
    #region implement interface   当快速方式时初始化行为

    void Awake()
    {
        XDataFundItem xdata = GetComponent<XDataFundItem>();

        if (null != xdata)
        {
            this.enabled = xdata.enabled;

            this.RewardMojo = xdata.RewardMojo;
            this.Lv = xdata.Lv;
            this.Btn = xdata.Btn;
            this.GotBtn = xdata.GotBtn;
        }
    }
    #endregion
}
