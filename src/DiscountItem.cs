using System.Collections.Generic;
using LittleEmpire2;
using UnityEngine;
using Object = UnityEngine.Object;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.Base;
using rpc;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using LittleEmpire2.UnityEx;
using LittleEmpire2.Base.Sound;


/// <summary>
/// Displays one purchasable package row of activity 1101. PushData receives a rule config and fills
/// in the title, both prices, the purchase counter and the reward icons. It then picks one of three
/// button states from the user's activity progress and stores the matching action in buttonFunc,
/// which OnButton runs. While enabled, the item subscribes to the user data system's Change event
/// and re-runs PushData with the last config; the handler is removed on disable and on destroy.
/// </summary>
public class DiscountItem : MonoBehaviour {
    public XDataDiscountItem BaseType;
    /// <summary>
    /// Last rule pushed; it stays null until the first PushData, and OnDataChange skips refreshing
    /// until then.
    /// </summary>
    userconfigs.PBActivityRuleConf config;
    LittleEmpire2.GameLogic.DataSystem.DataSysUser userData;
    /// <summary>
    /// Action for the function button; it is left unchanged in the sold-out state, where the button
    /// is hidden.
    /// </summary>
    System.Action buttonFunc;
    
    void Start()
    {
        
    }

    private void Awake()
    {
        BaseType = GetComponent<XDataDiscountItem>();
        if (BaseType != null) {
            enabled = BaseType.enabled;
        }
    }

    void OnEnable()
    {
        if (userData == null) {
            userData = (LittleEmpire2.GameLogic.DataSystem.DataSysUser)LittleEmpire2.App.Game.DataSysMgr.GetDataSys (DataSysID.DS_USER);
        }
        // Each subscription made here is balanced by the unsubscribe in OnDisable.
        userData.Change += OnDataChange;
    }

    void OnDisable()
    {
        if (userData != null) {
            userData.Change -= OnDataChange;
        }
    }

    void OnDestroy()
    {
        if (userData != null) {
            // Removing a handler that is not subscribed does nothing for a C# delegate, so
            // repeating it after OnDisable is harmless.
            userData.Change -= OnDataChange;

        }
    }

    void OnDataChange(LittleEmpire2.GameLogic.DataSystem.DataSysUser userData)
    {
        // this != null uses Unity's overloaded comparison, so an item that has been destroyed but
        // still receives the event does nothing.
        if (this != null && config != null) {
            PushData(config);
        }
    }

    view.PBViewUserActivity GetActivityData()
    {
        if (userData == null) {
            userData = (DataSysUser)LittleEmpire2.App.Game.DataSysMgr.GetDataSys (DataSysID.DS_USER);
        }
        return userData.GetActivity(DiscountActivityController.ActivityConfigType);
    }

    public void PushData(object dataObj)
    {
        if (BaseType == null) {
            BaseType = GetComponent<XDataDiscountItem>();
        }

        config = (userconfigs.PBActivityRuleConf)dataObj;
        BaseType.TitleLabel.text = GameLogicUtil.GetRewardDesc(config);

        // value1 is used as the purchase limit, value3 and value4 as the shown original and
        // current prices, and value4 is also parsed for the mojo check.
        int packageMaxBuyLimit = int.Parse(config.value1);

        string originalPriceText = config.value3;
        BaseType.MockPriceLabel.text = originalPriceText;

        string currentPriceText = config.value4;
        BaseType.PriceLabel.text = currentPriceText;
        int currentPrice = int.Parse(currentPriceText);
        
        // Without progress data, the row shows 0 purchases and the buy state.
        int withdrawnMask = 0;
        int remainedPurchase = 0;
        view.PBViewUserActivity activityData = GetActivityData();
        if (activityData != null)
        {
            // In the progress record, value1 is read as a bit mask and value2 as the count bought.
            withdrawnMask = activityData.value1;
            remainedPurchase = activityData.value2;
        }
        // Example: 2 bought with a limit of 5 passes "2/5" into the text_1975 format.
        BaseType.ProgressLabel.text = string.Format(MultilanguageMgr.GetMutiText("text_1975"), remainedPurchase + "/" + packageMaxBuyLimit);
        
        List<view.PBViewReward> rewards = config.packageMessage.rewards;
        // Old reward icons are removed first, so repeated PushData calls don't stack them.
        BaseType.Grid.gameObject.RemoveChildrenWithComponent<VipRewardItem>(false);
        for (int i = 0; i < rewards.Count; ++i)
        {
            GameObject go = NGUITools.AddChild(BaseType.Grid.gameObject, BaseType.XRewardItem.gameObject);
            go.SetActive(true);
            go.transform.localScale = Vector3.one * 0.85f;
            VipRewardItem vri = go.EnsureComponent<VipRewardItem>();
            vri.InitVipRewardInfo(rewards[i].type, rewards[i].count, rewards[i].level, string.Empty);
        }
        BaseType.Grid.repositionNow = true;

        // set UI
        if (remainedPurchase < packageMaxBuyLimit)
        {
            // While fewer than the limit have been bought, the button opens the diamond purchase
            // frame.
            BaseType.FunctionButton.gameObject.SetActive(true);
            BaseType.WithdrawnMarkObj.SetActive(false);
            BaseType.FunctionTitleLabel.text = MultilanguageMgr.GetMutiText("text_1484");
            buttonFunc = () =>
            {
                LittleEmpire2.App.Game.GUIFrameMgr.Active((int)GameFrameID.BuyDiamondFrame);
            };
        }
        else if ((withdrawnMask & (1 << packageMaxBuyLimit)) == 0)
        {
            // Once the limit is reached, bit number packageMaxBuyLimit of the mask decides the
            // state. Example: a limit of 5 tests 1 << 5 = 32. While that bit is clear, the button
            // sends a package purchase costing currentPrice mojo.
            BaseType.FunctionButton.gameObject.SetActive(true);
            BaseType.WithdrawnMarkObj.SetActive(false);
            BaseType.FunctionTitleLabel.text = MultilanguageMgr.GetMutiText("text_452");
            buttonFunc = () =>
            {
                DataSysUser playerData = (DataSysUser)LittleEmpire2.App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
                // Mojo is read when the button is pressed, not when the row was drawn; too little
                // hands off to the shop's handler, and no request is sent.
                if (playerData.ViewUser.mojo < currentPrice)
                {
                    ShopFrame.Instance.DealInsufficientMojo();
                    return;
                }

                HttpActivitySender.SendBuyActivityPackage(config.activityId, (int)config.id, (req, resp) =>
                {
                    // The reward frame gets this response's rewards before it is activated, so it
                    // opens showing them.
                    ReceiveRewardFrame frame = (ReceiveRewardFrame)LittleEmpire2.App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.ReceiveRewardFrame);
                    frame.Rewards = resp.buyActivityPackage.response.rewards;
                    LittleEmpire2.App.Game.GUIFrameMgr.Active((int)GameFrameID.ReceiveRewardFrame);
                    LittleEmpire2.App.SoundMgr.Play(AudioResources.reward);
                });
            };
        }
        else
        {
            // Limit reached and the bit set: the button is hidden and the withdrawn mark is shown.
            BaseType.FunctionButton.gameObject.SetActive(false);
            BaseType.WithdrawnMarkObj.SetActive(true);
        }
    }

    public void OnButton()
    {
        // Does nothing before the first PushData.
        if (buttonFunc != null)
        {
            buttonFunc();
        }
    }
}
