/*
 * Drives a two-part activity panel for activity 1025: one part for finishing account registration,
 * one for email binding. InitUI reads the activity config, the user's activity record and the last
 * login account, then sets labels, button states and two flags. The click handlers branch on those
 * flags, so InitUI must run first for a click to claim a reward or start an unbind; otherwise they
 * open the registration or binding frames. The reward-preview handlers pick the rule whose value1
 * parses to 1 (register) or 2 (bind) and show its rewards in ReceiveRewardFrame.
 */
using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using userconfigs;
using view;
using config;
using rpc;

public class BindEmailActivityWrapper : MonoBehaviour
{
    public UILabel RegisterDesc;
    public UILabel BindDesc;
    public UILabel RegisterButtonText;
    public UILabel BindButtonText;
    public GameObject RegisterButton;
    public GameObject BindButton;
    static DialogFeature2EventHandler alp;

    void Start()
    {
    }

    public void InitUI()
    {
        // Both buttons and flags are reset at the start. A second InitUI after the state changes
        // then does not keep a grayed-out button or a stale flag, even if it returns early below.
        RegisterButton.GetComponent<BoxCollider>().enabled = (true);
        RegisterButton.GetComponent<UISprite>().color = (Color.white);
        BindButton.GetComponent<BoxCollider>().enabled = (true);
        BindButton.GetComponent<UISprite>().color =  (Color.white);

        isButtonForRegisterReward = false;
        isButtonForBindeward = false;

        int activityId = 1025;

        DataSysUser User = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
        PBActivityConf conf = User.GetActivityConf(activityId);

        // With no config, the buttons stay enabled, the flags stay false and the labels keep their
        // previous text.
        if (conf == null)
        {
            Logger.Log("Conf == null" + activityId);
            return;
        }

        // The activity record may be null; each later check treats null like values other than 1.
        PBViewUserActivity Activity = User.GetActivity(activityId);

        DataSysLocalAccount Data = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_LOCAL_ACCOUNT) as DataSysLocalAccount;
        PBViewUserAccount account = Data.GetLastLoginUserAccount();

        if (User.ViewUser.userInfo.reg_finished)
        {
            // value1 of 1 disables and grays the register button. Any other value, or no record,
            // arms the button to claim the register reward.
            if (Activity != null && Activity.value1 == 1)
            {
                RegisterButtonText.text = MultilanguageMgr.GetMutiText("text_81");
                RegisterButton.GetComponent<BoxCollider>().enabled = (false);
                RegisterButton.GetComponent<UISprite>().color = (Color.gray);
            }
            else
            {
                RegisterButtonText.text = MultilanguageMgr.GetMutiText("text_1016");
                isButtonForRegisterReward = true;
            }

            // The description shows the email of the last login account from local storage, not
            // the user info email used by the bind part.
            RegisterDesc.text = (account.email);
        }
        else
        {
            RegisterDesc.text = (MultilanguageMgr.GetMutiText("text_2034"));
            RegisterButtonText.text =  MultilanguageMgr.GetMutiText("text_1457");
        }

        if (!string.IsNullOrEmpty(User.ViewUser.userInfo.email))
        {
            BindDesc.text = (User.ViewUser.userInfo.email);

            // Both branches arm the bind flag and differ only in the button text.
            // OnClickBindButton checks value2 again to choose between unbinding and claiming.
            if (Activity != null && Activity.value2 == 1)
            {
                BindButtonText.text = MultilanguageMgr.GetMutiText("text_2029");
                isButtonForBindeward = true;
            }
            else
            {
                BindButtonText.text = MultilanguageMgr.GetMutiText("text_1016");
                isButtonForBindeward = true;
            }
        }
        else
        {
            // With no bound email the flag stays false, so a click goes to the binding path
            // instead.
            BindDesc.text = (MultilanguageMgr.GetMutiText("text_2035"));
            BindButtonText.text = MultilanguageMgr.GetMutiText("text_1535");
        }
    }

    /// <summary>
    /// Set only by InitUI and read by the click handlers. They start false, so the handlers open
    /// frames until InitUI arms them.
    /// </summary>
    bool isButtonForRegisterReward = false;
    bool isButtonForBindeward = false;

    /// <summary>
    /// Claims the register reward when allowed, else opens AccountRegisterFrame. int.Parse throws
    /// on a rule whose value1 isn't an integer.
    /// </summary>
    void OnClickRegisterButton()
    {
        if (isButtonForRegisterReward)
        {
            int activityId = 1025;

            DataSysUser User = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            PBActivityConf conf = User.GetActivityConf(activityId);

            // Stops at the first rule whose value1 is 1; if none matches, no request is sent.
            foreach (PBActivityRuleConf rule in conf.rules)
            {
                if (int.Parse(rule.value1) == 1)
                {
                    HttpShopSender.GetActivityRewardRequest(rule.activityId, (int)rule.id);
                    break;
                }
            }
        }
        else
        {
            App.Game.GUIFrameMgr.Active((int)GameFrameID.AccountRegisterFrame);
        }


    }

    /// <summary>
    /// Has three outcomes. value2 of 1 offers a paid unbind, any other armed state claims the bind
    /// reward, and an unarmed button opens the binding frame, but only for finished registrations.
    /// </summary>
    void OnClickBindButton()
    {
        if (isButtonForBindeward)
        {

            int activityId = 1025;

            DataSysUser User = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            PBActivityConf conf = User.GetActivityConf(activityId);
            PBViewUserActivity Activity = User.GetActivity(activityId);

            if (Activity != null && Activity.value2 == 1)
            {
                DataSysLocalAccount Data = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_LOCAL_ACCOUNT) as DataSysLocalAccount;

                // The dialog text shows the unbind cost from the global config. The first delegate
                // runs on confirm and the second on cancel.
                UICommon.ShowCommonDlg(string.Format(MultilanguageMgr.GetMutiText("text_2020"),
                                                  App.Game.ConfigureMgr.Cfg.globalConf.unBindEmailCost.ToString()),
                                                  false,
                                                  string.Empty,
                                                  string.Empty,
                                                  string.Empty,
                                                  string.Empty,
                                                  MultilanguageMgr.GetMutiText("text_13"),
                                                  MultilanguageMgr.GetMutiText("text_98"),
                                                  string.Empty,
                                                  null,
                                                  delegate()
                                                  {
                                                      // Mojo is checked when the user confirms, not when
                                                      // the dialog opens. If it is short, the dialog
                                                      // closes and ShopFrame handles the shortfall without
                                                      // sending any request.
                                                      if (User.ViewUser.mojo < App.Game.ConfigureMgr.Cfg.globalConf.unBindEmailCost)
                                                      {
                                                          App.Game.GUIFrameMgr.DeActive((int)GameFrameID.CommonDialogFrame, false);
                                                          ShopFrame.Instance.DealInsufficientMojo();
                                                          return;
                                                      }

                                                      // Sends the token and the last login server id. The
                                                      // callback checks, in order, for a failed response,
                                                      // a missing body and a set cooldown; each returns
                                                      // early with a log line or a toast.
                                                      HttpAccountBindingSender.SendUnBindEmailMessage(DataSysUser.Token,
                                                                                                   Data.GetLastLoginServerID(),
                                                                                                   delegate(PBBaseMessage req, PBBaseMessage resp)
                                                                                                   {
                                                                                                       if (!resp.unBindEmail.commonResponse.success)
                                                                                                       {
                                                                                                           Logger.LogWarning("unBindEmail.commonResponse.success is " + resp.unBindEmail.commonResponse.success);
                                                                                                           return;
                                                                                                       }
                                                                                                       if (resp.unBindEmail.response == null)
                                                                                                       {
                                                                                                           Logger.LogWarning("unBindEmail.response is null");
                                                                                                           return;
                                                                                                       }
                                                                                                       if (resp.unBindEmail.response.cooldownTimeSpecified)
                                                                                                       {
                                                                                                           // cooldownTime is multiplied by 1000 before being
                                                                                                           // passed to GetLeftTimeStringByEndTime, and the
                                                                                                           // result fills the toast text.
                                                                                                           string text = TimeUtil.GetLeftTimeStringByEndTime(resp.unBindEmail.response.cooldownTime * 1000);
                                                                                                           UICommon.ShowToast(string.Format(MultilanguageMgr.GetMutiText("text_2021"), text));
                                                                                                           return;
                                                                                                       }
                                                                                                       // Refreshes the activity frame only when ActivityFrame is
                                                                                                       // open.
                                                                                                       if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.ActivityFrame))
                                                                                                       {
                                                                                                           ActivityFrame.Instance.Refresh();
                                                                                                       }
                                                                                                       UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_2022"));
                                                                                                   });
                                                      // The dialog closes right after the request is sent,
                                                      // without waiting for the response callback.
                                                      App.Game.GUIFrameMgr.DeActive((int)GameFrameID.CommonDialogFrame, false);
                                                  },
                                                  delegate
                                                  {
                                                      App.Game.GUIFrameMgr.DeActive((int)GameFrameID.CommonDialogFrame, false);
                                                  });
            }
            else
            {
                // Claims the bind reward from the first rule whose value1 is 2; if none matches,
                // no request is sent.
                foreach (PBActivityRuleConf rule in conf.rules)
                {
                    if (int.Parse(rule.value1) == 2)
                    {
                        HttpShopSender.GetActivityRewardRequest(rule.activityId, (int)rule.id);
                        break;
                    }
                }
            }
        }
        else
        {
            DataSysUser User = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;

            // Binding needs a finished registration; otherwise only a toast is shown.
            if (!User.ViewUser.userInfo.reg_finished)
            {
                UICommon.ShowToast(MultilanguageMgr.GetMutiText("error_144"));
            }
            else
            {
                App.Game.GUIFrameMgr.Active((int)GameFrameID.EmailBindingFrame);
            }
        }

    }

    /// <summary>
    /// Shows the register reward preview. It reads the config directly, so it does not depend on
    /// InitUI. Rewards and title are set before the frame is activated.
    /// </summary>
    void OnClickRegisterRewardShow()
    {
        int activityId = 1025;

        DataSysUser User = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
        PBActivityConf conf = User.GetActivityConf(activityId);

        foreach (PBActivityRuleConf rule in conf.rules)
        {
            if (int.Parse(rule.value1) == 1)
            {
                ReceiveRewardFrame frame = App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.ReceiveRewardFrame) as ReceiveRewardFrame;
                // The rule's reward list is assigned as is to the frame.
                frame.Rewards = (rule.packageMessage.rewards);

                ReceiveRewardFrame.Instance.SetTitle(MultilanguageMgr.GetMutiText("text_955"));
                App.Game.GUIFrameMgr.Active((int)GameFrameID.ReceiveRewardFrame);

                break;
            }
        }
    }

    /// <summary>
    /// Same as the register preview, but for the rule whose value1 is 2.
    /// </summary>
    void OnClickBindRewardShow()
    {
        int activityId = 1025;

        DataSysUser User = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
        PBActivityConf conf = User.GetActivityConf(activityId);

        foreach (PBActivityRuleConf rule in conf.rules)
        {
            if (int.Parse(rule.value1) == 2)
            {
                ReceiveRewardFrame frame = App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.ReceiveRewardFrame) as ReceiveRewardFrame;
                frame.Rewards = (rule.packageMessage.rewards);

                ReceiveRewardFrame.Instance.SetTitle(MultilanguageMgr.GetMutiText("text_955"));
                App.Game.GUIFrameMgr.Active((int)GameFrameID.ReceiveRewardFrame);

                break;
            }
        }
    }

    /// <summary>
    /// When an XDataBindEmailActivityWrapper sits on the same object, its enabled flag and each of
    /// its widget references overwrite the ones assigned to this component.
    /// </summary>
    void Awake()
    {
        XDataBindEmailActivityWrapper xData = GetComponent<XDataBindEmailActivityWrapper>();
        if (xData != null)
        {
            enabled = xData.enabled;
            RegisterDesc = xData.RegisterDesc;
            BindDesc = xData.BindDesc;
            RegisterButtonText = xData.RegisterButtonText;
            BindButtonText = xData.BindButtonText;
            RegisterButton = xData.RegisterButton;
            BindButton = xData.BindButton;
        }
    }
}
