/*
 * Drives a gem-fusion panel. SetGem takes a held gem, finds the config that lists that gem's gid
 * as a material, and fills the before and after icons, names, ability labels and cost labels from
 * the two configs. The shared fields synthesisNum, currentCostNum and currentCostGold feed the
 * stepper methods and the colour refreshers, so SetGem must run first; the steppers return early
 * while viewGem is null. HandleGemSynthesis gives UseCountFrame a maximum and two callbacks:
 * OnNumberChange updates the gold preview, and OnConfirmGemSynthesis checks gold and then sends
 * the requests. Awake copies serialized references from an XDataGemSynthesisController on the same
 * object when one exists.
 */
using UnityEngine;
using LittleEmpire2.GameLogic.UI.Utils;
using LittleEmpire2.GameLogic.UI;
using config;
using LittleEmpire2;
using view;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic;

public class GemSynthesisController : MonoBehaviour {

    #region properties
    /// <summary>
    /// 合成数量
    /// </summary>
    public UILabel SynthesisNumLabel;
    /// <summary>
    /// 消耗数量
    /// </summary>
    public UILabel CostNumLabel;
    /// <summary>
    /// 目标宝石
    /// </summary>
    public UISprite TargetIcon;
    /// <summary>
    /// 消耗宝石
    /// </summary>
    public UISprite CostIcon;
    /// <summary>
    /// 合成前名称
    /// </summary>
    public UILabel BeforeNameLabel;
    /// <summary>
    /// 合成后名称
    /// </summary>
    public UILabel AfterNameLabel;
    /// <summary>
    /// 合成前攻击加成
    /// </summary>
    public UILabel BeforeAttLabel;
    /// <summary>
    /// 合成后攻击加成
    /// </summary>
    public UILabel AfterAttLabel;
    /// <summary>
    /// 合成前攻击加成数值
    /// </summary>
    public UILabel BeforeAttNumberLabel;
    /// <summary>
    /// 合成后攻击加成数值
    /// </summary>
    public UILabel AfterAttNumberLabel;
    /// <summary>
    /// 金币消耗
    /// </summary>
    public UILabel GoldLabel;
    /// <summary>
    /// 宝石配置
    /// </summary>
    public PBGemConf conf;
    /// <summary>
    /// 宝石类
    /// </summary>
    private PBViewGem viewGem;

    /// <summary>
    /// 当前合成宝石数量
    /// </summary>
    public int synthesisNum = 1;
    /// <summary>
    /// 当前合成宝石消耗的原料个数
    /// </summary>
    private int currentCostNum = 1;
    /// <summary>
    /// 当前合成宝石消耗的金币
    /// </summary>
    private int currentCostGold = 1;

    /// <summary>
    /// 是否忽略弹框
    /// </summary>
    private bool ignoreMessage = false;
    #endregion
    #region method
    /// <summary>
    /// Returns the gem last passed to SetGem; it is null before the first call and after
    /// SetGem(null).
    /// </summary>
    public PBViewGem ViewGem
    {
        get { return viewGem; }
    }
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// 清空UI
    /// </summary>
    public void ClearUI() 
    {
        // Blanks every label and both icons so an empty panel shows nothing left from a previous
        // gem; SetGem calls this when no config uses the gem as a material.
        GoldLabel.text = string.Empty ;
        AfterAttLabel.text = string.Empty;
        AfterAttNumberLabel.text = string.Empty;
        TargetIcon.spriteName = string.Empty;
        AfterNameLabel.text = string.Empty;
        SynthesisNumLabel.text = string.Empty;
        CostNumLabel.text = string.Empty;
        BeforeNameLabel.text = string.Empty;
        BeforeAttLabel.text = string.Empty;
        BeforeAttNumberLabel.text = string.Empty;
        CostIcon.spriteName = string.Empty;
    }

    /// <summary>
    /// 设置宝石信息
    /// </summary>
    /// <param name="gem"></param>
    public void SetGem(PBViewGem gem) 
    {
        viewGem = gem;
        // Each new gem restarts the count at one, so the steppers and labels begin from a single
        // fusion.
        synthesisNum = 1;
        // The gem fused from this one is the gem whose material it is; a gem that makes none
        // leaves the panel empty.
        conf = gem == null ? null : App.Game.ConfigureMgr.Cfg.gemConf.Find(e => e.material.Exists(m => m.type == gem.gid));
        if (conf == null)
        {
            ClearUI();
            return;
        }
        // gemConf describes the held source gem and conf describes the product; the "Before"
        // widgets come from gemConf and the "After" ones from conf.
        PBGemConf gemConf = App.Game.ConfigureMgr.GetGemConf(gem.gid);
        // The cost of one fusion is the count in the material entry that matches this gem. Find
        // cannot return null here because conf was chosen with the same predicate.
        currentCostNum = conf.material.Find(m => m.type == gem.gid).count;
        currentCostGold = conf.costGold;
        CostIcon.spriteName = gemConf.icon;
        TargetIcon.spriteName = conf.icon;
        BeforeNameLabel.text = MultilanguageMgr.GetMutiText(gemConf.nameId);
        AfterNameLabel.text = MultilanguageMgr.GetMutiText(conf.nameId);
        BeforeAttLabel.text = MultilanguageMgr.GetMutiText(App.Game.ConfigureMgr.GetAttributeConf(gemConf.ability).nameId);
        AfterAttLabel.text = MultilanguageMgr.GetMutiText(App.Game.ConfigureMgr.GetAttributeConf(conf.ability).nameId);
        // Percentage-type abilities are stored in hundredths: an abilityValue of 250 shows as
        // "2.5%", while other types show the raw "250".
        BeforeAttNumberLabel.text = DataSysUser.IsAbilityTypePercentageShow(gemConf.ability) ? (gemConf.abilityValue / 100f) + "%" : gemConf.abilityValue.ToString();
        AfterAttNumberLabel.text = DataSysUser.IsAbilityTypePercentageShow(conf.ability) ? (conf.abilityValue / 100f) + "%" : conf.abilityValue.ToString();
        SynthesisNumLabel.text = synthesisNum.ToString();
        // Shows gems held against gems needed; for example, 7 held at 3 per fusion with
        // synthesisNum 1 reads "7 / 3".
        CostNumLabel.text = viewGem.count.ToString() + " / " + (synthesisNum * currentCostNum);
        GoldLabel.text = (synthesisNum * currentCostGold).ToString();
        // Both colours read currentCostNum and currentCostGold, so they are refreshed only after
        // those fields are set.
        RefreshGemCostColor();
        RefreshGoldColor();
    }

    public void ItemNumDecrease()
    {
        if (viewGem == null) return;
        // The count never drops below one. A call at one only re-clamps it and leaves the labels
        // untouched.
        if (synthesisNum <= 1)
        {
            synthesisNum = 1;
            return;
        }
        synthesisNum--;
        SynthesisNumLabel.text = synthesisNum.ToString();
        CostNumLabel.text = viewGem.count.ToString() + " / " + (synthesisNum * currentCostNum );
        GoldLabel.text = (synthesisNum * currentCostGold).ToString();
        // RefreshGemCostColor compares the gems held with the cost of a single fusion, so it does
        // not depend on synthesisNum and is not rerun here.
        RefreshGoldColor();
    }

    public void ItemNumIncrease()
    {
        if (viewGem == null) return;
        // Refuses a step that would need more material than is held. With 7 held at 3 each, going
        // from 2 to 3 needs 9, which is more than 7, so a toast shows and the count stays at 2.
        if ((synthesisNum + 1) * currentCostNum > viewGem.count)
        {
            UICommon.ShowToast(MultilanguageMgr.GetMutiText("gem_synthesis_need_more_gem"));
            return;
        }
        synthesisNum++;
        SynthesisNumLabel.text = " x " + synthesisNum.ToString();
        CostNumLabel.text = " x " + (synthesisNum * currentCostNum);
        // Gold scales linearly with the count, for example 3 fusions at 500 gold each show 1500.
        GoldLabel.text = (synthesisNum * currentCostGold).ToString();
        RefreshGoldColor();
    }

    private void RefreshGemCostColor() 
    {
        // The label turns red when the gems held cannot pay for even one fusion and stays white
        // otherwise.
        if (viewGem.count >= currentCostNum)
        {
            CostNumLabel.color = new Color(1f, 1f, 1f);
        }
        else
        {
            CostNumLabel.color = new Color(1f, 0f, 0f);
        }
    }

    private void RefreshGoldColor() 
    {
        DataSysUser user = (App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser);
        // The gold label turns orange-red when the total gold for the current count exceeds the
        // user's gold, and white otherwise.
        if (synthesisNum * currentCostGold > user.ViewUser.gold)
        {
            GoldLabel.color = new Color(1f, 64f/255f, 0f, 1f);
        }
        else
        {
            GoldLabel.color = Color.white;
        }
    }
    private void CloseIgnore()
    {
        ignoreMessage = false;
    }

    /// <summary>
    /// The fuse button: asks how many to fuse, up to what the gems held allow.
    /// </summary>
    public void HandleGemSynthesis()
    {
        // Needs both the source gem and the product config, which only a successful SetGem
        // provides.
        if (viewGem == null || conf == null) return;
        // Blocking here when not even one fusion can be paid also keeps MaxValue below at one or
        // more.
        if (viewGem.count < currentCostNum)
        {
            UICommon.ShowToast(MultilanguageMgr.GetMutiText("gem_synthesis_need_more_gem"));
            return;
        }
        UseCountFrame.Instance.UseItemId = viewGem.id;
        UseCountFrame.Instance.UseItemGid = conf.gid;
        // Integer division counts whole fusions, so 7 held at 3 each allows at most 2.
        UseCountFrame.Instance.MaxValue = viewGem.count / currentCostNum;
        // The chooser calls back into this instance, so the conf and currentCostGold held at
        // callback time decide the target and the cost.
        UseCountFrame.Instance.CallbackNumberChange = OnNumberChange;
        UseCountFrame.Instance.CallbackClickConfirm = OnConfirmGemSynthesis;
        App.Game.GUIFrameMgr.Active((int)GameFrameID.UseCountFrame);
    }

    private void OnNumberChange(int amount)
    {
        // The preview is the amount times the gold for one fusion, for example 4 × 250 = 1000.
        UseCountFrame.Instance.SetTotalCost(amount * currentCostGold);
    }

    /// <summary>
    /// Sends one gemSynthesis request for each gem to fuse; GemFrame keeps the amount for the
    /// toast on the reply.
    /// </summary>
    private void OnConfirmGemSynthesis(int amount, int totalCost)
    {
        DataSysUser user = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
        // When gold is short, the shop's insufficient-gold handling runs and no request is sent.
        if (totalCost > user.ViewUser.gold)
        {
            ShopFrame.Instance.DealInsufficientGold();
            return;
        }
        GemFrame.Instance.SendGemSynthesisMsg(conf.gid, 0, totalCost, amount);
        // Each request carries only the product gid, so the loop sends one per fusion; an amount
        // of 0 sends none.
        for (int i = 0; i < amount; i++)
        {
            LittleEmpire2.GameLogic.HttpMsgSender.HttpItemSender.SendGemSynthesisRequset(conf.gid);
        }
    }

    #endregion

    #region 重构后的代码
    private void Awake()
    {
        // When the data component exists, its values overwrite those on this component, including
        // synthesisNum and conf; viewGem and the cost fields are not copied.
        XDataGemSynthesisController xdata = GetComponent<XDataGemSynthesisController>();
        if (xdata != null)
        {
            enabled = xdata.enabled;
            SynthesisNumLabel = xdata.SynthesisNumLabel;
            CostNumLabel = xdata.CostNumLabel;
            TargetIcon = xdata.TargetIcon;
            CostIcon = xdata.CostIcon;
            BeforeNameLabel = xdata.BeforeNameLabel;
            AfterNameLabel = xdata.AfterNameLabel;
            BeforeAttLabel = xdata.BeforeAttLabel;
            AfterAttLabel = xdata.AfterAttLabel;
            BeforeAttNumberLabel = xdata.BeforeAttNumberLabel;
            AfterAttNumberLabel = xdata.AfterAttNumberLabel;
            GoldLabel = xdata.GoldLabel;
            synthesisNum = xdata.synthesisNum;
            conf = xdata.conf;

        }
    }
    #endregion
}
