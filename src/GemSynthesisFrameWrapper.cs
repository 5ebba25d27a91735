using UnityEngine;
using config;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.Utils;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2;

public class GemSynthesisFrameWrapper : MonoBehaviour
{
    /// <summary>
    /// 宝石合成的数量
    /// </summary>
    public UILabel SynthesisNum;

    /// <summary>
    /// 消耗的各种宝石数量
    /// </summary>
    public UILabel CostNum;

    /// <summary>
    /// 复合宝石icon
    /// </summary>
    public UISprite TargetIcon;

    /// <summary>
    /// 消耗所需的icon
    /// </summary>
    public UISprite CostIcon;

    /// <summary>
    /// 合成前的名字
    /// </summary>
    public UILabel BeforeName;

    /// <summary>
    /// 合成后的名字
    /// </summary>
    public UILabel AfterName;

    /// <summary>
    /// 合成前的属性
    /// </summary>
    public UILabel BeforeAtt;

    /// <summary>
    /// 合成后的属性
    /// </summary>
    public UILabel AfterAtt;
    /// <summary>
    /// 消耗的金币
    /// </summary>
    public UILabel Gold;

    /// <summary>
    /// These per-unit costs start at 1 and are not changed anywhere in this class, so the totals
    /// shown equal SynthesisNum.
    /// </summary>
    private int currentCostNum = 1;
    private int currentCostGold = 1;

    public GemSynthesisFrameWrapper()
    {
    }


    public static PBGemConf conf = null;

    void Start()
    {
    }

    void Update()
    {
    }

    private void RefreshUI()
    {
    }
    #region 宝石合成数量的控制

    public void ItemNumDecrease()
    {
        if (GemSynthesisFrame.viewGem == null)
            return;
        //如果所拥有的宝石数量小于或是等于1，则不允许再减
        if (GemSynthesisFrame.SynthesisNum <= 1)
        {
            GemSynthesisFrame.SynthesisNum = 1;
            return;
        }
        GemSynthesisFrame.SynthesisNum--;
        SynthesisNum.text = GemSynthesisFrame.SynthesisNum.ToString();
        CostNum.text = (GemSynthesisFrame.viewGem.count.ToString() + " / " +
            (GemSynthesisFrame.SynthesisNum * currentCostNum).ToString());
        Gold.text = (GemSynthesisFrame.SynthesisNum * currentCostGold).ToString();
        RefreshGoldColor();
    }

    public void ItemNumIncrease()
    {
        if (GemSynthesisFrame.viewGem == null)
            return;
        //消耗品的数量大于了拥有的消耗品数量
        if ((GemSynthesisFrame.SynthesisNum + 1) * currentCostNum > GemSynthesisFrame.viewGem.count)
        {
            UICommon.ShowToast(MultilanguageMgr.GetMutiText("gem_synthesis_need_more_gem"), 0.0f);
            return; //已经合成到最大数量了
        }
        GemSynthesisFrame.SynthesisNum++;
        SynthesisNum.text = GemSynthesisFrame.SynthesisNum.ToString();
        CostNum.text = (GemSynthesisFrame.viewGem.count.ToString() + " / " +
            (GemSynthesisFrame.SynthesisNum * currentCostNum).ToString());
        Gold.text = (GemSynthesisFrame.SynthesisNum * currentCostGold).ToString();
        RefreshGoldColor();
    }
    #endregion

    private void UpdateCurrentGemSynthesisData()
    {
    }

    private void RefreshGemCostColor()
    {
        // The cost text is dark brown when enough gems are owned and red when there are not
        // enough.
        if (GemSynthesisFrame.viewGem.count >= currentCostNum)
        {
            CostNum.color = new Color(0.23137255f, 0.11372549f, 0.0f, 1.0f);
        }
        else
        {
            CostNum.color = new Color(1f, 0.0f, 0.0f, 1.0f);
        }
    }

    private void RefreshGoldColor()
    {
        DataSysUser user = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);

        // The gold text turns orange-red when the total cost is more than the user's current gold.
        if (GemSynthesisFrame.SynthesisNum * currentCostGold > user.ViewUser.gold)
        {
            Gold.color = new Color(1f, 0.2509804f, 0.0f);
        }
        else
        {
            Gold.color = Color.white;
        }
    }
    private void ClearData()
    {
        // SynthesisNum is static on GemSynthesisFrame, so it has to be reset here, or the next
        // open would keep the old count.
        GemSynthesisFrame.SynthesisNum = 1;

        SynthesisNum.text = string.Empty;
        CostNum.text = string.Empty;
        CostIcon.spriteName = string.Empty;
        TargetIcon.spriteName = string.Empty;
        BeforeAtt.text = string.Empty;
        AfterAtt.text = string.Empty;
        Gold.text = string.Empty;
    }

    #region unity

    /// <summary>
    /// Awake is used to initialize any variables or game state before the game starts. 
    /// Awake is only called once during the lifetime of the script instance.
    /// Awake is called after all objects are initialized so you can safely speak to other objects or query them using eg. GameObject.FindWithTag. 
    /// Each GameObject's Awake is called in a random order between objects. 
    /// Because of this, you should use Awake to set up references between scripts, and use Start to pass any information back and forth. 
    /// Awake is always called before any Start functions. 
    /// This allows you to order initialization of scripts.
    /// </summary>
    void Awake()
    {
        XDataGemSynthesisFrameWrapper wrap = GetComponent<XDataGemSynthesisFrameWrapper>();
        if (null != wrap)
        {
            enabled = wrap.enabled;
            SynthesisNum = wrap.SynthesisNum;
            CostNum = wrap.CostNum;
            TargetIcon = wrap.TargetIcon;
            CostIcon = wrap.CostIcon;
            BeforeName = wrap.BeforeName;
            AfterName = wrap.AfterName;
            BeforeAtt = wrap.BeforeAtt;
            AfterAtt = wrap.AfterAtt;
            Gold = wrap.Gold;
        }
    }
    #endregion
}
