/*
 * Shows one row of a phone-charge activity list and acts on its button. Init takes a row key from
 * 1 to 4, a target value, a quoted title and description, a state code and an optional server
 * entry. It fills the labels and sets the button's visibility, text and enabled state from the
 * state and the key. OnClickFuncButton later uses the stored key and state to open another frame,
 * fetch or share an activation code, or send a completion message. When an
 * XDataPhoneChargeActicityItem is on the same object, Awake takes the UI references Init writes to
 * from it.
 */
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.Utils;
using config;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2;
using LittleEmpire2.GameLogic.HttpMsgSender;

public class PhoneChargeActicityItem : UnityEngine.MonoBehaviour {
    public UnityEngine.GameObject FunButton;
    public UILabel ButtonText;
    public UILabel Title;
    public UILabel FirstDesc;
    public UILabel SecondDesc;

    private int activityIndex;
    private int currentValue;
    private int currentValue2;
    private string failData;
    private int maxValue;
    private view.PBViewUserActivity.PBUserExtendData.PBUserActivityEntry entryData;

    private int state;
    private string title;
    private string desc;
    private string actiCode;

    /// <summary>
    /// Keeps the text after the first colon, then drops its first character and everything from the
    /// last double quote on. For example, key:"abc" gives "abc". With no colon, the whole string is
    /// used. The input must contain a double quote after its first character, or Substring gets a
    /// negative length and throws.
    /// </summary>
    public string ParseString(string ss) {
        var temp = ss.Substring(ss.IndexOf(':') + 1);
        temp = temp.Substring(1, temp.LastIndexOf('"') - 1);
        return temp;
    }

    /// <summary>
    /// State-driven button handling comes first and applies to every key. The key-specific block
    /// below can then override the button text or hide the button for the UnOpen state.
    /// </summary>
    public void Init(int key, int max, string titl, string des, int st, view.PBViewUserActivity.PBUserExtendData.PBUserActivityEntry activityEntry) {
        activityIndex = key;
        title = ParseString(titl);
        desc = ParseString(des);
        maxValue = max;
        state = st;
        entryData = activityEntry;
        // The user data system is read only for key 1, which needs the player's level.
        DataSysUser User = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
        Title.text = title;
        // Only CompleteaWithNoCharge, DoneInOtherServer, Fail and AlreadyTakeCharge change the
        // button here. For IsActive and UnOpen, the prefab's defaults are kept unless the key
        // block below changes them.
        if (st == (int)PhoneChargeActivityState.CompleteaWithNoCharge) {
            ButtonText.text = MultilanguageMgr.GetMutiText("text_1485");
        } else if (st == (int)PhoneChargeActivityState.DoneInOtherServer || st == (int)PhoneChargeActivityState.Fail) {
            FunButton.SetActive(false);
        } else if (st == (int)PhoneChargeActivityState.AlreadyTakeCharge) {
            // Both the UIButton and the collider are turned off, so the button looks disabled and
            // also receives no clicks.
            FunButton.GetComponent<UIButton>().isEnabled = false;
            FunButton.GetComponent<UnityEngine.BoxCollider>().enabled = false;
            ButtonText.text = MultilanguageMgr.GetMutiText("text_81");
        }
        if (key == 1) {
            currentValue = User.ViewUser.level;
            // Shows the level plus one against the target. For example, a stored level of 9 with
            // max 20 shows the localized prefix followed by "10 / 20".
            FirstDesc.text = MultilanguageMgr.GetMutiText("text_1481") + (currentValue + 1).ToString() + " / " + max.ToString();
            SecondDesc.text = desc;
            if (st == (int)PhoneChargeActivityState.UnOpen) {
                FunButton.SetActive(false);
            }
        } else if (key == 2) {
            // Without an entry, the code and counters keep their earlier values, which are zero
            // and null on a fresh item. Progress then reads "0 / max".
            if (entryData != null) {
                actiCode = entryData.valueString;
                // The entry's int array must hold at least two values. The progress label uses
                // only the second one.
                currentValue = entryData.valueIntArray[0];
                currentValue2 = entryData.valueIntArray[1];
            }
            FirstDesc.text = MultilanguageMgr.GetMutiText("text_1481") + currentValue2.ToString() + " / " + max.ToString();
            SecondDesc.text = desc;
            if (st == (int)PhoneChargeActivityState.UnOpen) {
                ButtonText.text = MultilanguageMgr.GetMutiText("text_1504");
            }
        } else if (key == 3) {
            if (entryData != null) {
                currentValue = entryData.valueInt;
                failData = entryData.valueString;
            }
            string progressText = MultilanguageMgr.GetMutiText("text_1481") + currentValue.ToString() + " / " + max.ToString();
            // For the Fail state, failData must be a comma-separated string with at least two
            // parts. The first two parts fill the placeholders of text_1503 and are appended in
            // parentheses after the progress.
            if (st == (int)PhoneChargeActivityState.Fail) {
                var failParts = failData.Split(',');
                progressText += "   (" + string.Format(MultilanguageMgr.GetMutiText("text_1503"), failParts[0], failParts[1]) + ")";
            }
            FirstDesc.text = progressText;
            SecondDesc.text = desc;
            if (st == (int)PhoneChargeActivityState.UnOpen) {
                ButtonText.text = MultilanguageMgr.GetMutiText("text_1483");
            }
        } else if (key == 4) {
            // Key 4 has no progress count, so the description moves to the first label and the
            // second label is disabled.
            FirstDesc.text = desc;
            SecondDesc.enabled = false;
            if (st == (int)PhoneChargeActivityState.UnOpen) {
                ButtonText.text = MultilanguageMgr.GetMutiText("text_1484");
            }
        }
    }

    /// <summary>
    /// Values are compared as ints against the state passed to Init. The first five run 0 to 4 in
    /// order, and AlreadyTakeCharge is 10.
    /// </summary>
    public enum PhoneChargeActivityState {
        IsActive = 0,
        CompleteaWithNoCharge,
        UnOpen,
        DoneInOtherServer,
        Fail,
        AlreadyTakeCharge = 10,
    }

    /// <summary>
    /// Acts on the key and state stored by Init. For every key, CompleteaWithNoCharge sends the
    /// completion message with the button object. In the IsActive state, key 1 does nothing, key 2
    /// handles the activation code, key 3 opens the reward frame and key 4 opens the evaluate
    /// frame.
    /// </summary>
    private void OnClickFuncButton() {
        if (activityIndex == 1) {
            if (state == (int)PhoneChargeActivityState.IsActive) {
            } else if (state == (int)PhoneChargeActivityState.CompleteaWithNoCharge) {
                HttpActivitySender.SendCompletePhoneChargeActivityMessage(activityIndex, FunButton);
            }
        } else if (activityIndex == 2) {
            if (state == (int)PhoneChargeActivityState.IsActive) {
                DataSysUser User = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
                // Reads the normal-type activity and finds the entry whose key parses to 2.
                // int.Parse throws if any entry's key is not numeric.
                var activity = User.GetActivity((int)userconfigs.PBActivityConf.PBActivityType.ACT_NORMAL);
                var entry = activity.data.entry.Find(e => int.Parse(e.key) == 2);
                Logger.Log("my activation code:" + entry.valueString);
                if (string.IsNullOrEmpty(entry.valueString)) {//没有邀请码
                    // With no code yet, a code is requested from the server under this activity's
                    // id.
                    HttpActivitySender.GetSelfActivationCode(activity.activityId);
                } else {//有邀请码
                    ChannelDockingManager.Instance.LaunchWeiXin(string.Format(MultilanguageMgr.GetMutiText("text_1502"), entry.valueString));
                }
            } else if (state == (int)PhoneChargeActivityState.CompleteaWithNoCharge) {
                HttpActivitySender.SendCompletePhoneChargeActivityMessage(activityIndex, FunButton);
            }
        } else if (activityIndex == 3) {
            if (state == (int)PhoneChargeActivityState.IsActive) {
                // The flag is set before the frame is activated, so the reward frame already has
                // it when it opens.
                ActivityRewardFrame.Instance.IsSignActivity = true;
                App.Game.GUIFrameMgr.Active((int)GameFrameID.ActivityRewardFrame);
            } else if (state == (int)PhoneChargeActivityState.CompleteaWithNoCharge) {
                HttpActivitySender.SendCompletePhoneChargeActivityMessage(activityIndex, FunButton);
            }
        } else if (activityIndex == 4) {
            if (state == (int)PhoneChargeActivityState.IsActive) {
                App.Game.GUIFrameMgr.Active((int)GameFrameID.GoToEvaluateGUIFrame);
            } else if (state == (int)PhoneChargeActivityState.CompleteaWithNoCharge) {
                HttpActivitySender.SendCompletePhoneChargeActivityMessage(activityIndex, FunButton);
            }
        }
    }

    /// <summary>
    /// Replaces the serialized references with those on an XDataPhoneChargeActicityItem when one is
    /// attached, including its enabled flag.
    /// </summary>
    private void Awake() {
        var orign = GetComponent<XDataPhoneChargeActicityItem>();
        if (orign != null) {
            enabled = orign.enabled;
            FunButton = orign.FunButton;
            ButtonText = orign.ButtonText;
            Title = orign.Title;
            FirstDesc = orign.FirstDesc;
            SecondDesc = orign.SecondDesc;
        }
    }
}
