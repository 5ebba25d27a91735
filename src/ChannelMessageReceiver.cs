/*
 * Relays channel, login, share and purchase results to the game's UI, login state, shop and
 * analytics senders; it holds almost no logic of its own. SetCurrentOrderId must run before a
 * Google purchase or a success report, since both read currentOrderId. On Start it sends the
 * stored referrer source once, but only if the cached server-list response already carries an
 * account.
 */
using UnityEngine;
using LittleEmpire2.GameLogic;
using LittleEmpire2;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.Deployment;
using System.Runtime.CompilerServices;

public class ChannelMessageReceiver : MonoBehaviour {

    string currentOrderId;

    void Start()
    {
        TrySendGoogleReferSource();
    }

    void SetCurrentOrderId(string orderId)
    {
        currentOrderId = orderId;
    }

    void TriggerPurchaseSuccess(userconfigs.PBMojoPriceConf currentItemConf)
    {
        UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_895"),0.0f);
        // Only items whose type is 1 clear the user's CanBuyMonthCard flag.
        if (currentItemConf.type == 1)
        {
            LittleEmpire2.GameLogic.DataSystem.DataSysUser user = App.Game.DataSysMgr.GetDataSys(LittleEmpire2.GameLogic.DataSystem.DataSysID.DS_USER) as LittleEmpire2.GameLogic.DataSystem.DataSysUser;
            user.CanBuyMonthCard = false;
        }

        LittleEmpire2.GameLogic.DataSystem.DataSysUser user2 = (LittleEmpire2.App.Game.DataSysMgr.GetDataSys(LittleEmpire2.GameLogic.DataSystem.DataSysID.DS_USER) as LittleEmpire2.GameLogic.DataSystem.DataSysUser);
        if (user2 != null)
        {
            // The price goes out multiplied by 100, so 6 becomes 600; the user id is turned into a
            // string by concatenation.
            TalkingDataAppCpaSender.OnPay(string.Empty + user2.ViewUser.userInfo.id, currentOrderId, currentItemConf.rmbPrice * 100);
        }

        HttpGeneralSender.SendSyncRequest();
    }

    void VerifyGooglePurchaseReceipt(string param)
    {
        HttpShopSender.VerifyPurchaseReceipt("google", param);
    }

    void Purchase_ElnoLin(userconfigs.PBMojoPriceConf currentItemConf)
    {
        string appId = LittleEmpire2.Deployment.DeployManager.Instance.Deployment.Channel.Elnolin.AppID;
        string cpId = LittleEmpire2.Deployment.DeployManager.Instance.Deployment.Channel.Elnolin.CpID;
        string notifyUrl = LittleEmpire2.Deployment.DeployManager.Instance.Deployment.Channel.Elnolin.NotifyUrl;
    }

    void Purchase_Google(userconfigs.PBMojoPriceConf currentItemConf)
    {
        GooglePlatform.pay(currentOrderId, currentItemConf.itemId);
    }

    void EnableAllDiamondItems(bool enable)
    {
        // Items are toggled only while the diamond shop frame is open; otherwise the call does
        // nothing.
        if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.BuyDiamondFrame))
        {
            BuyDiamondFrame.Instance.Root.GetComponent<BuyDiamondFrameWrapper>().EnableAllItems(enable);
        }
    }

    void HideNetWait()
    {
        UICommon.HideNetWait();
    }
    

    void ShowToast(string content)
    {
        UICommon.ShowToast(content, 0f);
    }

    void ChannelTokenBack()
    {
        LoginState.Channel_LoginIn(ChannelTokenHelper.token);
    }

    void Channel_LoginOut()
    {
        LoginState.Channel_LoginOut();
    }

    void Channel_LeavePlatform()
    {
        LoginState.Channel_LeavePlatform();
    }

    void OnShareResult(int retCode)
    {
        GameLogicUtil.OnShareResult(retCode);
    }

    void TrySendGoogleReferSource()
    {
        // All three conditions must hold. Clearing ReferSource afterwards means later calls send
        // nothing.
        if (!string.IsNullOrEmpty(GooglePlatform.ReferSource)
            && LittleEmpire2.GameLogic.ChannelLoginController.CachedGetServerListMessageRespone != null
            && LittleEmpire2.GameLogic.ChannelLoginController.CachedGetServerListMessageRespone.response.account != null)
        {
            Http_Login_Sender.SendLogTrackerMessage(ChannelLoginController.CachedGetServerListMessageRespone.response.account.id, GooglePlatform.ReferSource);
            GooglePlatform.ReferSource = null;
        }
    }
}
