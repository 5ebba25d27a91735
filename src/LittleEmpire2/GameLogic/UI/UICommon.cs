/*
 * Gathers static helpers that open the game's shared UI: toasts, the common dialog, the stamina
 * and power purchase flow, and network error dialogs. For purchases, ShowBuyStaminaDlg stores the
 * requested gid in a static field. The dialog buttons close the dialog and, 0.2 seconds later,
 * open either the buy panel or the item panel, both of which read that field. The buy panel can
 * continue into ShopShowBuyStaminaDlg, which sends the buy request. For errors, ShowNetErrorCode
 * and the timeout helpers open the net error dialog with OnLogin or OnRetry, and both can end in
 * ExitOnError, which picks a recovery step based on the active game state.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using LittleEmpire2.GameLogic.Data;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using LittleEmpire2.GameLogic.UI.Utils;
using LittleEmpire2.UnityEx;

using LittleEmpire2.Base.Util;


namespace LittleEmpire2.GameLogic.UI
{
    class UICommon
    {
        /// <summary>
        /// Created on the first ShowToast and reused for every later toast.
        /// </summary>
        private static ToastView toastWrapper = null;
        /// <summary>
        /// Carries the message from ShowWWWError to its delayed display, because the timer callback
        /// takes no arguments.
        /// </summary>
        public static string wwwErrorMessageInfo;

        //购买体力item的GID
        private static int lastBuyStaminaGid = 0;
        /// <summary>
        /// Public and writable; the buy helpers compare against these fields, so changing them
        /// changes which gid each branch accepts.
        /// </summary>
        public static int BuyStaminValueGid = 50000099;
        public static int BuyPowerValueGid = 50000100;
        //购买体力对话框回调
        private static DialogFeature1EventHandler buyStaminaCallback;
        //购买使用体力道具对话框回调
        private static DialogFeature2EventHandler useStaminaItemCallback;
        //购买钻石对话框回调
        private static DialogEventHandler buyDiamondCallback;
        //购买扫荡券对话框回调
        private static Action buySweepCallback = null;

        //被动体力对话框回调
        private static DialogFeature1EventHandler passiveStaminaCallback;
        //被动使用体力道具对话框回调
        private static DialogFeature2EventHandler passiveUseStaminaItemCallback;
        //被动购买钻石对话框回调
        private static DialogEventHandler passiveBuyDiamondCallback;

        public static void ShowMessageBox(string message)
        {
            // A message box is a toast with no delay.
            ShowToast(message, 0.0f);
        }
        
        public static bool IsToastShowing()
        {
            // False until the first toast has created the view.
            return toastWrapper != null && toastWrapper.gameObject.activeSelf;
        }

        public static void ShowToast(string message, float Delay = 0.0f)
        {
            if (toastWrapper == null)
            {
                // The toast prefab is loaded and instantiated only once; later calls reuse the
                // cached view.
                GameObject obj = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("ToastUI"));
                toastWrapper = obj.EnsureComponent<ToastView>();
                UnityEngine.Camera toastCamera = obj.GetComponentInChildren<UnityEngine.Camera>();
                // A camera with a higher depth draws after cameras with lower depth, which puts
                // the toast over the rest of the UI.
                toastCamera.depth = 1000f;
            }
            toastWrapper.ShowMessage(message, Delay);
        }


        //处理有确认对话框
        public static void ShowCommonDlg(string text, DialogEventHandler OnConfirm, bool confirmCancel = true)
        {
            // Passes confirmCancel through as the normalType flag and leaves every icon, value and
            // button text empty.
            ShowCommonDlg(text, confirmCancel, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, OnConfirm, null, null) ;
        }

        public static void ToBuyDiamond()
        {
            // The buy-diamond prompt opens half a second later, not on this call.
            App.Clock.SetTimer(0.5f, DelayShowBuyDiamond);
        }

        public static bool IsBuyStaminDlg(int gid)
        {
            return gid == BuyStaminValueGid || gid == BuyPowerValueGid;
        }

        //当前设定的体力item是否是不可叠加的
        public static bool IsNoStaminaItemVersion()
        {
           // Compares against the literal value instead of BuyStaminValueGid, so it does not
           // follow changes to that field.
           return App.Game.ConfigureMgr.Cfg.globalConf.staminaItemShopGid == 50000099;
        }
        //通过商城购买体力
        public static void ShopShowBuyStaminaDlg(int gid)
        {
            DataSysUser dataSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            DataSysShop shopSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_SHOP) as DataSysShop;
            // Defaults to int.MaxValue so that an unrecognised gid fails the diamond check below
            // and ends in ToBuyDiamond, unless the buy-count check fires first.
            int staminaAmount = int.MaxValue;
            int dealGid = 0;
            string tip = string.Empty;

            view.PBViewUserBuyRecord record = shopSys.GetBuyRecord(gid);
            // The daily purchase count shown in the prompt is 0 when the shop has no record for
            // this gid.
            int amount = record != null ? record.dailyCount : 0;
            int buyGoodsCount = 0;

            if (gid == UICommon.BuyStaminValueGid)
            {
                dealGid = UICommon.BuyStaminValueGid;
                tip = "text_1861";
                staminaAmount = shopSys.CalSingleShopItemMojo(UICommon.BuyStaminValueGid);
                buyGoodsCount = 120;
            }
            else if (gid == UICommon.BuyPowerValueGid)
            {
                dealGid = UICommon.BuyPowerValueGid;
                tip = "text_1862";
                staminaAmount = shopSys.CalSingleShopItemMojo(UICommon.BuyPowerValueGid);
                buyGoodsCount = 10; ;
            }
            // When this count equals the configured maximum, a toast is shown instead of the
            // prompt.
            int count = ShopFrame.Instance.GetMaxBuyNumber(dealGid);
            if (count == App.Game.ConfigureMgr.Cfg.globalConf.shopMaxBuyCount)
            {
                ShowMessageBox(MultilanguageMgr.GetMutiText("text_577"));
            }
            else if (dataSys.ViewUser.mojo < staminaAmount)
            {
                ToBuyDiamond();
            }
            else
            {
                // Formats the prompt with the cost as argument 0 and today's purchase count as
                // argument 1.
                ShowCommonDlg(string.Format(MultilanguageMgr.GetMutiText(tip),
                                  staminaAmount, amount), delegate(bool confirm)
                {
                    if (confirm)
                    {
                        // The shop count frame is given the gid and quantity before the request
                        // goes out.
                        ShopCountFrame.Instance.ShopItemGid = gid;
                        ShopCountFrame.Instance.ShopBuyNumber = buyGoodsCount;
                        HttpItemSender.SendBuyItemRequset(dealGid,0,1,0);
                    }
                });
            }
        }

        //处理购买体力对话框
        public static void ShowBuyStaminaDlg(int gid)
        {
            string tip;
            DialogFeature1EventHandler buyCallback = null;
            DialogFeature2EventHandler useItemCallback = null;
            // Stored for ShowBuyStaminaPanel and ShowAddStaminaItemPanel, which run from timers
            // and read only this field.
            lastBuyStaminaGid = gid;

            // Any gid other than BuyStaminValueGid takes the power branch, here and in both
            // panels.
            if (gid == BuyStaminValueGid)
            {
                tip = "text_1913";
            }
            else
            {
                tip = "text_1914";
            }

            // The lambda captures the callback variables, not their current values. They are
            // assigned below before show() runs, so the dialog receives the real handlers.
            Action show = delegate()
            {
                // The confirm handler does nothing, so the dialog only acts through its two
                // feature callbacks.
                ShowCommonDlg(MultilanguageMgr.GetMutiText(tip), false, string.Empty, string.Empty, string.Empty, string.Empty
                                , MultilanguageMgr.GetMutiText("text_452"), MultilanguageMgr.GetMutiText("text_129"), string.Empty, delegate(bool confirm){}, buyCallback, useItemCallback);
            };

            buyCallback = delegate()
            {
                // Each button closes the dialog first and opens its panel 0.2 seconds later.
                App.Game.GUIFrameMgr.DeActive((int)GameFrameID.CommonDialogFrame, false);
                //购买
                App.Clock.SetTimer(0.2f, ShowBuyStaminaPanel);
            };
            
            useItemCallback = delegate()
            {
                App.Game.GUIFrameMgr.DeActive((int)GameFrameID.CommonDialogFrame, false);
                //使用Item
                App.Clock.SetTimer(0.2f, ShowAddStaminaItemPanel);
            };
            
            show();
        }

        private static void ShowBuyStaminaPanel()
        {
            DataSysShop shopData = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_SHOP) as DataSysShop;
            DataSysUser userData = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);

            int buyStaminaNeedMojo = shopData.CalSingleShopItemMojo(BuyStaminValueGid);

            string text = string.Empty;
            int gid;
            int buyGoodsCount;
            view.PBViewUserBuyRecord record;

            if (lastBuyStaminaGid == BuyStaminValueGid)
            {
                text = "text_1907";
                gid = BuyStaminValueGid;
                buyGoodsCount = 120;
                record = shopData.GetBuyRecord(BuyStaminValueGid);
            }
            else
            {
                text = "text_1908";
                gid = BuyPowerValueGid;
                buyGoodsCount = 10;
                record = shopData.GetBuyRecord(BuyPowerValueGid);
            }

            int amount = record != null ? record.dailyCount : 0;


            // No purchases left: below VIP level 15 the user is offered the diamond frame,
            // otherwise only a toast is shown.
            if (ShopFrame.Instance.GetMaxBuyNumber(gid) <= 0)
            {
                if (userData.ViewUser.vip.vipLevel < 15)
                {
                    // Formats only the daily purchase count into the prompt.
                    ShowCommonDlg(string.Format(MultilanguageMgr.GetMutiText(text),
                      amount), delegate(bool confirm)
                     {
                         if (confirm)
                         {
                            UIUtils.ShowBuyDiamondFrame(); 
                         }
                     }, true);
                    return;
                }
                else
                {
                    ShowMessageBox(MultilanguageMgr.GetMutiText("text_577"));
                    return;
                }
            }

            //动态计算购买体力需要的蓝宝石
            int staminaAmount = shopData.CalSingleShopItemMojo(gid);
            // With enough diamonds this hands off to ShopShowBuyStaminaDlg, which checks the
            // limits and balance again before asking to confirm.
            if (userData.ViewUser.mojo >= staminaAmount)
            {
                ShopShowBuyStaminaDlg(gid);
            }
            else
            {
                // The dialog is closed now and the shop's insufficient-diamond handling is queued
                // through MainThreadExecutor.
                App.Game.GUIFrameMgr.DeActive((int)GameFrameID.CommonDialogFrame, false);
                MainThreadExecutor.Instance.PostExecution(delegate()
                {
                    ShowInsufficientMojoUI();
                });
            }
        }

        //弹出购买蓝宝石的对话框
        private static void ShowInsufficientMojoUI()
        {
            ShopFrame.Instance.DealInsufficientMojo();
        }

        private static void ShowAddStaminaItemPanel()
        {
            // The reward frame is reused, so its list is created only if missing and then cleared
            // of earlier entries.
            ReceiveRewardFrame frame = (ReceiveRewardFrame)App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.ReceiveRewardFrame);
            frame.ViewType = ReceiveRewardFrame.UseStaminaItem;                                       //显示type为使用体力
            frame.ShowNumZero = true;
            if (frame.Rewards == null)
            {
                frame.Rewards = new List<view.PBViewReward>();
            }
            frame.Rewards.Clear();
            DataSysUser userData = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);

            List<int> items = new List<int>();

            if (lastBuyStaminaGid == BuyStaminValueGid)
            {
                items.AddRange(App.Game.ConfigureMgr.Cfg.globalConf.staminaItemId);            //从配置表获取体力item的GID
            }
            else
            {
                items.AddRange(App.Game.ConfigureMgr.Cfg.globalConf.powerItemGid);
            }

            bool noItem = true;
            // Adds one entry for every configured item gid, including items the user has none of,
            // which the frame is told to show as zero.
            for (int i = 0; i < items.Count; i++)
            {
                view.PBViewReward reward = new view.PBViewReward();
                reward.type = items[i];
                reward.count = userData.GetItemCount(items[i]);
                frame.Rewards.Add(reward);

                if (noItem && reward.count > 0)
                {
                    noItem = false;
                }
            }

            // If the user holds none of the items, a toast is shown and the frame stays closed.
            if (noItem)
            {
                ShowToast(MultilanguageMgr.GetMutiText("text_1915"), 0.0f);
                return;
            }

            App.Game.GUIFrameMgr.Active((int)GameFrameID.ReceiveRewardFrame);
        }

        public static void DelayShowBuyDiamond() 
        {
            string text = MultilanguageMgr.GetMutiText("text_431");
            string tip = MultilanguageMgr.GetMutiText("text_451");
            // Only the middle button text is set, and confirming goes to OnToBuyDiamond.
            ShowCommonDlg(text, true, string.Empty, string.Empty, string.Empty, string.Empty
                , string.Empty, string.Empty, tip, OnToBuyDiamond, null, null);
        }

        public static void OnToBuyDiamond(bool confirm) 
        {
            if (confirm)
            {
                UIUtils.ShowBuyDiamondFrame();
            }
        }

        public static void OnToBuySweep()
        {
            // Confirm is null. The first feature callback only closes the dialog; the second opens
            // the shop and then closes the dialog.
            ShowCommonDlg(MultilanguageMgr.GetMutiText("text_1462"), false, string.Empty, string.Empty, string.Empty, string.Empty
                                , MultilanguageMgr.GetMutiText("text_1133"), MultilanguageMgr.GetMutiText("text_571"), string.Empty, null,
                delegate()//快速购买藏宝图
                {
                    App.Game.GUIFrameMgr.DeActive((int)GameFrameID.CommonDialogFrame, false);
                },
                delegate()
                {
                    App.Game.GUIFrameMgr.Active((int)GameFrameID.ShopFrame);//商店
                    App.Game.GUIFrameMgr.DeActive((int)GameFrameID.CommonDialogFrame,false);
                });

            // Logs the configured sweep item ids every time the dialog opens.
            Logger.Log("Sweep item ID: " + App.Game.ConfigureMgr.Cfg.globalConf.sweepItemId + ", Sweep item Shop ID: " + App.Game.ConfigureMgr.Cfg.globalConf.sweepItemShopGid);
        }

        #region CommonDlg
        /// <summary>
        /// 显示通用对话框
        /// </summary>
        /// <param name="text">文本</param>
        /// <param name="normalType">常规类型(true：加载多语言菜单和确认对话框，false：只加载功能菜单和取消按钮)</param>
        /// <param name="iconLeft">用于对比的左边icon</param>
        /// <param name="iconRight">用于对比的右边icon</param>
        /// <param name="btnLeftText">左边按钮文本</param>
        /// <param name="btnRightText">右边按钮文本</param>
        /// <param name="onConfirm">左边按钮回调（当左边按钮文本为空时，此回调无效）</param>
        /// <param name="OnDialogFeature1">右边按钮回调（当右边按钮文本为空时，此回调无效）</param>
        /// <param name="OnDialogFeature2">中间按钮回调（当中间按钮文本为空时，此回调无效）</param>
        public static void ShowCommonDlg(string text, bool normalType = true, string iconLeft = "", string iconRight = ""
                                , string valueLeft = "" , string valueRight = ""
                                , string btnLeftText = "", string btnRightText = "", string btnMidText = "", DialogEventHandler OnConfirm = null
                                , DialogFeature1EventHandler OnDialogFeature1 = null, DialogFeature2EventHandler OnDialogFeature2 = null)
        {
            // The dialog singleton is filled in before the frame is activated, so it opens with
            // this content.
            CommonDialogFrame.Instance.SetCommonDialogInfo(text, normalType, iconLeft, iconRight, valueLeft, valueRight, btnLeftText, btnRightText, btnMidText, OnConfirm,
                OnDialogFeature1, OnDialogFeature2);
            App.Game.GUIFrameMgr.Active((int)GameFrameID.CommonDialogFrame);
        }
        #endregion

        #region ShowNetError
        /// <summary>
        /// 显示网络请求错误
        /// </summary>
        /// <param name="errorInfo">错误信息内容</param>
        /// <param name="contentStr">"你要放弃这个世界并回到上一步吗?" 文本</param>
        /// <param name="onConfirm">对话框中"放弃"和“重试”的回调，此处null</param>
        public static void ShowNetError(string errorInfo, string contentStr, DialogEventHandler onConfirm)
        {
            // The info is set before the frame is activated, so the frame shows it when it opens.
            NetErrorDialogFrame frame = App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.NetErrorDialogFrame) as NetErrorDialogFrame;
            frame.SetInfo(errorInfo, contentStr, onConfirm);
            App.Game.GUIFrameMgr.Active((int)GameFrameID.NetErrorDialogFrame);
            // Turns off the forced newbie guide while the error dialog is up; OnRetry turns it
            // back on only after it resends a saved request.
            App.Game.NewbieGuideMgr.Force = false;
        }
        #endregion

        #region Net Time Out

        public static void ShowTimeOut(string info)
        {
            string text = MultilanguageMgr.GetMutiText("text_311");
            
            // Set here as well as inside ShowNetError, so the guide is off before the dialog is
            // set up.
            App.Game.NewbieGuideMgr.Force = false;
            ShowNetError(info, text, OnRetry);
        }

        public static void ShowWWWError(string info)
        {
            // The wait overlay is hidden at once, but the error dialog opens only after half a
            // second.
            HideNetWait();

            // Only one message is held, so the delayed call shows whatever info was stored last.
            wwwErrorMessageInfo = info;
            App.Clock.SetTimer(0.5f, DelayShowWWWError);
        }

        static void DelayShowWWWError()
        {
            string text = MultilanguageMgr.GetMutiText("text_311");

            App.Game.NewbieGuideMgr.Force = false;
            ShowNetError(wwwErrorMessageInfo, text, OnRetry);
        }

        #endregion

        #region net error code
        public static void ShowNetErrorCode(rpc.PBCommonResponse commonResponse, int error = 0)
        {
            // A non-null response always supplies the code, so the error argument is used only
            // when no response is given.
            int errorCode = error;
            if(commonResponse != null)
            {
                errorCode = commonResponse.error;
            }

            HideNetWait();

            // 不显示网络提示, 服务端提示
            if (errorCode == 9)
            {
                if (commonResponse != null && commonResponse.notifications != null && commonResponse.notifications.Count > 0)
                {
                    ServerNoticeFrame.Instance.ShowDescriptionDialog(commonResponse.notifications);
                }
                return;
            }

            // 与现有系统不兼容
            if (errorCode == 12)
            {
                // Code 12 uses only the first notification. With no notifications it shows
                // nothing, although the wait overlay has already been hidden.
                if (commonResponse != null && commonResponse.notifications != null && commonResponse.notifications.Count > 0)
                {
                    view.PBViewNotification notifi = commonResponse.notifications[0];

                    // The notification title becomes the dialog's error text with no content
                    // string. The notification type then decides what the dialog's callback does.
                    ShowNetError(notifi.title, null, delegate(bool isConfirm)
                        {
                            switch (notifi.type)
                            {
                                case view.ViewMaintainNotificationType.VMNT_CloseCurrent:    //关闭当前网络请求
                                    // Only the close-current type looks at the button choice;
                                    // every other type acts whatever the user picked.
                                    if (isConfirm)
                                    {
                                        HttpGeneralSender.SendSyncRequest();
                                    }
                                    break;
                                case view.ViewMaintainNotificationType.VMNT_ReturnLogin:     //返回登录
                                    OnLogin(true);
                                    break;
                                case view.ViewMaintainNotificationType.VMNT_OpenLink:       //弹出网页
                                    UnityEngine.Application.OpenURL(notifi.content);
                                    break;
                                case view.ViewMaintainNotificationType.VMNT_OpenLinkReturnLogin:   //弹出网页并返回登录
                                    LoginState.IsErrorBack = true;
                                    UnityEngine.Application.OpenURL(notifi.content);
                                    OnLogin(true);
                                    break;
                                case view.ViewMaintainNotificationType.VMNT_QuitApp:              //退出App
                                    UnityEngine.Application.Quit();
                                    break;
                                case view.ViewMaintainNotificationType.VMNT_OpenLinkQuitApp:     //弹出网页并退出App
                                    UnityEngine.Application.OpenURL(notifi.content);
                                    UnityEngine.Application.Quit();
                                    break;
                            }
                        });
                }
            }
            else
            {


                string text = MultilanguageMgr.GetMutiText("text_311");

                App.Game.NewbieGuideMgr.Force = false;

				// The tip's text key is built from the code, for example code 5 looks up
				// "error_5".
				string tip = MultilanguageMgr.GetMutiText("error_" + errorCode);

                // These codes send the user back toward login through OnLogin.
                if (errorCode == (int)view.ViewCommonError.CE_SERVER_BUSY ||
                    errorCode == (int)view.ViewCommonError.CE_NOT_LOGIN ||
                    errorCode == (int)view.ViewCommonError.CE_SIGNATURE_ERROR ||
                    errorCode == (int)view.ViewCommonError.CE_USER_STATE_ERROR||
                    errorCode == (int)view.ViewCommonError.CE_SESSION_ERROR||
                    errorCode == (int)view.ViewCommonError.CE_TS_DEBUG||
                    errorCode == (int)view.ViewCommonError.CE_DEBUG_BAN||
                    errorCode == (int)view.ViewCommonError.CE_FBLOGIN_BASE_CODE||
                    errorCode == (int)view.ViewCommonError.CE_ACCOUNT_BANNED)
                {
                    // Inside LoginState the content string is left null, while elsewhere it
                    // carries the text_311 string.
                    ShowNetError(tip, (App.Game.GameStateMgr.ActiveState is LoginState) ? null : text, OnLogin);
                }
                else if (errorCode == (int)view.ViewCommonError.CE_NOT_SELECT_CHANNEL)
                {
                    text = MultilanguageMgr.GetMutiText("text_1535");
                    ShowNetError(tip, text, delegate(bool confirm)
                    {
                        if (confirm)
                        {
                            ChannelDockingManager.Instance.ShowChannelCenterView();
                        }
                    });
                }
                else
                {
                    // Any other code shows the tip with the text_173 content and no callback.
                    text = MultilanguageMgr.GetMutiText("text_173");
                    ShowNetError(tip, text, null);
                }
            }
            
        }

        public static void OnLogin(bool confirm)
        {
            // Ignores the button choice; the flag is set before ExitOnError switches state.
            LoginState.IsErrorBack = true;
            ExitOnError();
        }
        #endregion

        public static void OnRetry(bool confirm)
        {
            // Resends the saved request only when the user confirmed and one was saved; declining
            // or having nothing to resend goes to ExitOnError.
            if (confirm && DataSysNet.Instance.SaveMsg != null)
            {
                App.HttpMgr.Request(DataSysNet.Instance.SaveMsg);
                App.Game.NewbieGuideMgr.Force = true;
            }
            else
            {
                ExitOnError();
            }
        }

        private static void ExitOnError()
        {
            // During bundle download the saved request is sent again with its wait flag set,
            // instead of leaving the state.
            if (App.Game.GameStateMgr.ActiveState is BundleDownLoadState)
            {
                Base.NetWork.HttpMsg msg = DataSysNet.Instance.SaveMsg;
                msg.isNetWait = true;
                App.HttpMgr.Request(msg);
            }
            else if (!(App.Game.GameStateMgr.ActiveState is LoginState))
            {
                // Outside login, OnBackToLogin runs before the switch to the login state.
                App.Game.OnBackToLogin();
                App.Game.GameStateMgr.SwitchTo(GameStateID.ST_LOGIN, new LoginStateParam(), true);
            }
            else if (!App.Game.GUIFrameMgr.IsActive((int)GameFrameID.QuickLoginFrame) && !App.Game.GUIFrameMgr.IsActive((int)GameFrameID.AccountRegisterFrame) &&
                     !App.Game.GUIFrameMgr.IsActive((int)GameFrameID.AccountLoginFrame) && !App.Game.GUIFrameMgr.IsActive((int)GameFrameID.AccountLoginedListFrame))
            {
                App.Game.GUIFrameMgr.Active((int)GameFrameID.QuickLoginFrame);
            }
        }

        public static bool IsNetWaitting()
        {
            return App.Game.GUIFrameMgr.IsActive((int)GameFrameID.NetWaitFrame);
        }

        public static void ShowNetWait(bool netWork = true)
        {
            // A wait with netWork false is skipped while the net error dialog is active; a network
            // wait always opens the frame.
            if (!netWork &&
                App.Game.GUIFrameMgr.IsActive((int)GameFrameID.NetErrorDialogFrame))
            {
                return;
            }
            App.Game.GUIFrameMgr.Active((int)GameFrameID.NetWaitFrame);
        }

        public static void HideNetWait()
        {
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.NetWaitFrame, false);
        }
    }
}
