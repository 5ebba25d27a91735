/*
 * One gift-pack entry in a list. InitGiftPackName stores the activity rule and its activity type
 * and shows the rule's reward description. A click passes both values to the ActivityFrameWrapper
 * on the activity frame's root. Awake takes Name and Sel from XDataGiftPackItem when that
 * component is present.
 */
using UnityEngine;
using LittleEmpire2.GameLogic.UI;
using userconfigs;
using LittleEmpire2.GameLogic;

public class GiftPackItem : MonoBehaviour
{
    public UILabel Name;
    public GameObject Sel;
    public PBActivityRuleConf RuleConf;
    private int activityType;
    // Use this for initialization
    void Start()
    {

    }

    public void InitGiftPackName(PBActivityRuleConf RConf,int activityType)
    {
        RuleConf = RConf;
        Name.text = GameLogicUtil.GetRewardDesc(RuleConf);
        this.activityType = activityType;
    }

    void OnClick()
    {
        ActivityFrame.Instance.Root.GetComponent<ActivityFrameWrapper>().UpdateGiftPackageItems(RuleConf,activityType);
    }

    #region 重构后的代码
    private void Awake()
    {
        XDataGiftPackItem xdata = GetComponent<XDataGiftPackItem>();
        if (xdata != null)
        {
            enabled = xdata.enabled;
            Name = xdata.Name;
            Sel = xdata.Sel;
        }
    }
    #endregion
}
