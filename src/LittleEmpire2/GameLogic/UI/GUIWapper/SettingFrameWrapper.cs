/*
 * Drives a settings panel: it mirrors the music, sound, send, image-quality and low-FPS flags from
 * the user data system into check sprites, shows a bitmask of push-notification options as check
 * objects, and sends push-setting changes to the server. Awake copies every widget reference from
 * the sibling XDataSettingFrameWrapper, so the fields are set before Start shows the language row
 * and reads the push mask. A check-button click flips one bit and sends a CHANGE request. Its
 * response schedules RefreshNotificationData, which redraws from the user data rather than from
 * the value that was sent.
 */
using System;
using LittleEmpire2;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.Network.Http;
using LittleEmpire2.GameLogic.UI;
using UnityEngine;
using view;
using rpc;

namespace LittleEmpire2.GameLogic.UI.GUIWapper
{
    public class SettingFrameWrapper : MonoBehaviour
    {
        public UILabel Mail;
        public UISprite MusicOpen;
        public UISprite MusicClose;
        public UISprite SoundOpen;
        public UISprite SoundClose;
        public UISprite SendOpen;
        public UISprite SendClose;
        public UISprite HighIcon;
        public UISprite MidIcon;
        public UISprite LowIcon;
        public UISprite LowFpsIcon;
        public GameObject BtnGameCenter;
        /// <summary>
        /// Source of the widget references and of the notification arrays; Awake replaces whatever
        /// the inspector holds with the component found on the same object.
        /// </summary>
        public XDataSettingFrameWrapper baseType;
        public GameObject GroupSetting;
        public GameObject PushNoDist;

        private void Start()
        {
            baseType.LanguageSettingObj.SetActive(true);
            baseType.CurrentLanguageLabel.text = MultilanguageMgr.GetLanguageName(MultilanguageMgr.CurrentLanguageID);
            RefreshNotificationData();
        }

        /// <summary>
        /// Each on/off pair shows "icon_ok" on one sprite and clears the other, so the pair reads
        /// as a two-way choice; LowFps has a single sprite that is either ticked or blank.
        /// </summary>
        private void SetSettingInfo()
        {
            DataSysUser dataSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            bool musicLock = dataSys.Music;
            bool soundLock = dataSys.Sound;
            bool sendLock = dataSys.Send;
            SetQuality(((DataSysUser)(App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER))).ImageQuality);

            if (musicLock)
            {
                MusicOpen.spriteName = "icon_ok";
                MusicClose.spriteName = String.Empty;
            }
            else
            {
                MusicOpen.spriteName = String.Empty;
                MusicClose.spriteName = "icon_ok";
            }

            if (soundLock)
            {
                SoundOpen.spriteName = "icon_ok";
                SoundClose.spriteName = String.Empty;
            }
            else
            {
                SoundOpen.spriteName = String.Empty;
                SoundClose.spriteName = "icon_ok";
            }

            if (sendLock)
            {
                SendOpen.spriteName = "icon_ok";
                SendClose.spriteName = String.Empty;
            }
            else
            {
                SendOpen.spriteName = String.Empty;
                SendClose.spriteName = "icon_ok";
            }

            if (dataSys.LowFps)
            {
                LowFpsIcon.spriteName = "icon_ok";
            }
            else
            {
                LowFpsIcon.spriteName = String.Empty;
            }

            // Once registration is finished, the mail row shows the email of the last logged-in
            // local account; otherwise the label's parent row is hidden.
            if (dataSys.ViewUser.userInfo.reg_finished)
            {
                DataSysLocalAccount dataSysLocalAccount = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_LOCAL_ACCOUNT) as DataSysLocalAccount;

                PBViewUserAccount userAccount = dataSysLocalAccount.GetLastLoginUserAccount();

                Mail.text = userAccount.email;
            }
            else
            {
                Mail.transform.parent.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// All three icons are cleared first so that at most one is ticked: 0 ticks Low, 1 ticks
        /// Mid, 2 ticks High, and any other value leaves all three blank.
        /// </summary>
        private void SetQuality(int quality)
        {
            HighIcon.spriteName = String.Empty;
            MidIcon.spriteName = String.Empty;
            LowIcon.spriteName = String.Empty;
            switch (quality)
            {
                case 0:
                    LowIcon.spriteName = "icon_ok";
                    break;
                case 1:
                    MidIcon.spriteName = "icon_ok";
                    break;
                case 2:
                    HighIcon.spriteName = "icon_ok";
                    break;
            }
        }

        /// <summary>
        /// Bit i of pushSetting drives check object i; for example, pushSetting 133 (binary
        /// 10000101) activates objects 0, 2 and 7 and hides the rest.
        /// </summary>
        private void RefreshNotificationData()
        {
            if (this.gameObject != null)
            {
                DataSysUser data = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
                Logger.LogYellow("Refresh notification data: " + data.ViewUser.pushSetting);
                for (int i = 0; i != baseType.NotificationCheckObjs.Length; ++i)
                {
                    baseType.NotificationCheckObjs[i].SetActive((data.ViewUser.pushSetting & (1L << i)) != 0);
                }
            }
            // Check object 7 also switches GroupSetting and PushNoDist, so those rows follow bit 7
            // of the mask.
            GroupSetting.SetActive(baseType.NotificationCheckObjs[7].activeSelf);
            PushNoDist.SetActive(baseType.NotificationCheckObjs[7].activeSelf);
        }

        /// <summary>
        /// Reads the state drawn by the last refresh, not the server value, so the toast depends on
        /// what check object 6 currently shows.
        /// </summary>
        public void ShowEnableMidNightTip()
        {
            if (!baseType.NotificationCheckObjs[6].activeSelf)
            {
                UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1872"));
            }
        }

        /// <summary>
        /// The button that fired is found by comparing UIButton.current with each entry, and its
        /// index is the bit it owns. For example, pushSetting 5 with button 2 clicked gives 5 ^ 4 =
        /// 1. The new mask is only sent; it is not written into the user data here.
        /// </summary>
        public void OnNotificationCheckButton()
        {
            DataSysUser data = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
            long newPushSetting = data.ViewUser.pushSetting;
            // Only the clicked button's own bit is flipped.
            int i;
            for (i = 0; i != baseType.NotificationCheckButtons.Length; ++i)
            {
                if (baseType.NotificationCheckButtons[i] == UIButton.current.gameObject)
                {
                    // Masking with 63 keeps the shift amount within the 64 bits of a long.
                    newPushSetting ^= 1L << (i & 63);
                    PBPushFunction request = HttpMessageBuilder.Instance.BuildCommonMessage<PBPushFunction>();
                    request.request.mode = PBPushFunction.PBMode.CHANGE;
                    request.request.setting = newPushSetting;
                
                    PBBaseMessage message = new PBBaseMessage();
                    message.action = PBBaseMessage.Action.PushFunction;
                    message.pushFunction = request;

                    Logger.LogYellow("Sending push notification mode: " + request.request.mode + ", setting: " + request.request.setting);
                    App.HttpManager.SendMessage(message,
                        (req, resp) =>
                        {
                            // Unity's overloaded null check catches a destroyed panel, because the
                            // response can arrive after the frame has closed.
                            if (this != null && this.gameObject != null)
                            {
                                // Invoke looks the method up by name, so renaming
                                // RefreshNotificationData breaks the refresh without a compile
                                // error. The short delay runs it on a later frame instead of
                                // inside the HTTP callback.
                                Invoke("RefreshNotificationData", 0.01f);
                            }
                        },
                        true);

                    // Leaving the loop here keeps i at the clicked index for the log below; when
                    // nothing matched, i ends equal to the array length and no request is sent.
                    break;
                }
            }
            Logger.LogYellow("Check button #" + i + " clicked.");
        }

        public void OnChangeLanguageButton()
        {
            Logger.LogYellow("SettingFrameWrapper.OnChangeLanguageButton");
            App.Game.GUIFrameMgr.Active((int)GameFrameID.LanguageSelectionFrame);
        }

        /// <summary>
        /// Sends an INFO request whose offline flag is gamePause, but only when the HTTP manager is
        /// idle and the active state is not the 3D battle state. In every other case nothing is
        /// sent and nothing is kept for later.
        /// </summary>
        public static void SendPushNotificationStateIfHttpIdle(bool gamePause)
        {
            if (App.HttpManager != null &&
                App.HttpManager.State == HttpManager.SendingState.Idle &&
                App.Game != null &&
                App.Game.GameStateMgr != null &&
                !(App.Game.GameStateMgr.ActiveState is GameState.Battle3DState))
            {
                PBPushFunction request = HttpMessageBuilder.Instance.BuildCommonMessage<PBPushFunction>();
                request.request.mode = PBPushFunction.PBMode.INFO;
                request.request.offline = gamePause;

                PBBaseMessage message = new PBBaseMessage();
                message.action = PBBaseMessage.Action.PushFunction;
                message.pushFunction = request;
                App.HttpManager.SendMessage(message, new HttpNoErrorMessageBoxCallback(true));
            }
        }

        private void Awake()
        {
            // Awake runs before Start, so Start and RefreshNotificationData see baseType and the
            // copied widgets; enabled mirrors the data component's flag.
            baseType = GetComponent<XDataSettingFrameWrapper>();
            if (baseType != null)
            {
                enabled = baseType.enabled;

                Mail = baseType.Mail;
                MusicOpen = baseType.MusicOpen;
                MusicClose = baseType.MusicClose;
                SoundOpen = baseType.SoundOpen;
                SoundClose = baseType.SoundClose;
                SendOpen = baseType.SendOpen;
                SendClose = baseType.SendClose;
                HighIcon = baseType.HighIcon;
                MidIcon = baseType.MidIcon;
                LowIcon = baseType.LowIcon;
                LowFpsIcon = baseType.LowFpsIcon;
                BtnGameCenter = baseType.BtnGameCenter;
                GroupSetting = baseType.GroupSetting;
                PushNoDist = baseType.PushNoDist;
            }
        }
    }
}
