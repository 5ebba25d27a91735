/*
 * Renders one chat entry, either a voice clip or a text line, and runs the download-and-play cycle
 * for voice clips. InitVoiceItem fills the labels, avatar, title and bubble size from the
 * message's sender pairs and checks the on-disk cache. OnClickVoice then plays a cached clip, or
 * sends a sync request and a download request through ChatManager and keeps both request IDs.
 * Replies come in through MessageDistributor events subscribed in Start; they are moved to the
 * main thread, matched against the stored IDs, written to the cache and played. SetDownloadState
 * switches the indicator objects, and a timed Invoke moves the item from Playing back to
 * Downloaded after the clip's length. Text entries about warrior help or rob open a battle
 * preparation frame after a server validity check.
 */
using System;
using System.IO;
using com.zenmera.ralrorexserver.proto.chat;
using LittleEmpire2;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.Chat;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.Storage;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.Utils;
using rpc;
using view;
using UnityEngine;
using LBE.Data;

public class TalkVoiceItem : MonoBehaviour
{
    /// <summary>
    /// The message being shown. InitVoiceItem sets it, and the click and download handlers read it,
    /// so those handlers need InitVoiceItem to have run first.
    /// </summary>
    private TalkItemInfo Info;

    public UILabel Name;
    public UILabel Title;
    public UILabel Text;
    public UISprite Voice;
    public UILabel Dur;
    /// <summary>
    /// Sender name, sender id and clip length in seconds, all read from the sender pairs in
    /// InitVoiceItem. userId is compared with the local player's id to pick own-message styling and
    /// to skip battle and contact actions on the player's own messages.
    /// </summary>
    private string userName;
    private Int64 userId;
    private int Duration;

    public GameObject VGo;

    /// <summary>
    /// IDs of the outstanding sync and download requests, or -1 when none is outstanding. A reply
    /// is only acted on when its id matches one of these.
    /// </summary>
    private long downloadStartSyncReqID;
    private long downloadReqID;
    /// <summary>
    /// Whether the clip file exists at the cache path for the server message id. It is rechecked on
    /// init and on each click, and set after a downloaded clip is written.
    /// </summary>
    private bool cached;

    /// <summary>
    /// Callback that plays raw clip bytes. If it is null, clicks on messages that have a server id
    /// always take the download route, and downloaded clips are stored but not played.
    /// </summary>
    private Action<byte[]> playDelegate;

    public GameObject DownloadWaitingIndicatorObj;
    public GameObject DownloadIndicatorObj;
    public GameObject PlayIndicatorObj;
    public GameObject SendIndicatorObj;
    public GameObject VipGo;
    public UISprite AvatarIcon;

    public UILabel DateTimeLabel;

    /// <summary>
    /// Clears the request IDs, then subscribes the three network handlers, which stay attached
    /// until OnDestroy.
    /// </summary>
    void Start()
    {
        ResetRequestIDs();
        MessageDistributor.Instance.OnSyncMessage += OnSyncMessage;
        MessageDistributor.Instance.OnDownloadMessage += OnDownloadMessage;
        MessageDistributor.Instance.OnConnectionClose += OnConnectionClose;
    }

    /// <summary>
    /// Without these removals the distributor would keep calling handlers on a destroyed item. The
    /// availability check skips them when the distributor itself is already gone.
    /// </summary>
    void OnDestroy()
    {
        if (MessageDistributor.InstanceAvailable())
        {
            MessageDistributor.Instance.OnSyncMessage -= OnSyncMessage;
            MessageDistributor.Instance.OnDownloadMessage -= OnDownloadMessage;
            MessageDistributor.Instance.OnConnectionClose -= OnConnectionClose;
        }
    }

    void ResetRequestIDs()
    {
        downloadStartSyncReqID = -1;
        downloadReqID = -1;
    }

    /// <summary>
    /// Expects a boxed TalkItemInfo; the cast throws InvalidCastException for any other type. The
    /// item's own PlayVoice is used as the play callback.
    /// </summary>
    private void InitiateByData(System.Object data)
    {
        Info = (TalkItemInfo)data;
        InitVoiceItem(Info, Info.PlayVoice);
    }

    /// <summary>
    /// Name and date are reset first, then filled from the sender pairs. Each pair key is tested on
    /// its own, so a pair list may set any subset of the fields, and a later pair with the same key
    /// overwrites an earlier one.
    /// </summary>
    public void InitVoiceItem(TalkItemInfo info, Action<byte[]> playDelegate)
    {
        this.Info = info;
        this.playDelegate = playDelegate;
        
        Name.text = string.Empty;
        // A sendTime of zero or below leaves the date empty. Otherwise the value is divided by
        // 1000 before it is converted and formatted.
        DateTimeLabel.text = info.Msg.sendTime > 0 ? SysUtil.ToChatDateTimeString(SysUtil.ServerLongToDateTime(info.Msg.sendTime / 1000)) : string.Empty;

        foreach (PBChatViewMessage.MessagePair dataPair in info.Msg.senderData.data)
        {
            if (dataPair.key == MessageConst.KEY_USER_DATA_USER_NAME)
            {
                Name.text = dataPair.valueString;
                userName = dataPair.valueString;
            }
            if (dataPair.key == MessageConst.KEY_USER_DATA_USER_ID)
            {
                userId = dataPair.valueLong;
            }
            if (dataPair.key == MessageConst.KEY_USER_DATA_ISVIP)
            {
                if (dataPair.valueInt > 0)
                {
                    VipGo.SetActive(false);
                }
                else
                {
                    VipGo.SetActive(false);
                }
            }
            // Every state of the avatar button gets the same sprite name, so the avatar keeps its
            // look on hover, press and disable.
            if (dataPair.key == MessageConst.KEY_USER_DATA_USER_ICON)
            {
                ChatManager.Log("User Avatar ID: " + dataPair.valueInt + ", sprite name: " + UIUtils.GetUserIcon(dataPair.valueInt));
                AvatarIcon.spriteName = UIUtils.GetUserIcon(dataPair.valueInt);
                UIButton button = AvatarIcon.gameObject.GetComponent<UIButton>();
                if (button != null)
                {
                    button.normalSprite = button.hoverSprite =
                        button.pressedSprite = button.disabledSprite =
                            UIUtils.GetUserIcon(dataPair.valueInt);
                }
            }
            // Voice data is only read for VOICE messages. The pair's int value is the clip length
            // in seconds; it drives the label, the bubble width and the Playing timer.
            if (info.Msg.type == PBChatViewMessage.MessageType.VOICE && dataPair.key == MessageConst.KEY_TALK_VOICE)
            {
                Duration = dataPair.valueInt;

                Logger.LogCyan("InitVoiceItem Duration." + Duration);
                Dur.text = Duration.ToString() + "s";

                // Bubble width grows by 26 pixels per second, with a floor of 78. For example, 5 s
                // gives k 0.5 and a width of 130; 2 s gives 0.2, raised to 0.3, and a width of 78;
                // 20 s gives 520, because there is no upper cap.
                float k = Duration / 10f;
                if (k < 0.3f)
                {
                    k = 0.3f;
                }

                Voice.width = (int)(k * 260);
                Voice.height = 72;

                // The indicator starts from whether the file exists at the server-id path. An id
                // of -1 then overrides this with the sending indicator.
                string cachePath = StorageConfig.Instance.GetCachePathOfAudioID(Info.Msg.id);
                cached = File.Exists(cachePath);
                SetDownloadState(cached ? DownloadIndicatorState.Downloaded : DownloadIndicatorState.NotDownloaded);

                if (Info.Msg.id == -1)
                {
                    // Sending state
                    SetDownloadState(DownloadIndicatorState.Sending);
                }
                else
                {
                    DataSysUser dataUser = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);

                    // For the local player's own clip that is not yet cached, the recording saved
                    // under the local message key is moved to the server-id path, so it plays
                    // without a download. userId here holds whatever a user-id pair set earlier in
                    // this loop, so that pair must come before the voice pair to count.
                    if (userId == dataUser.ViewUser.userInfo.id && !cached)
                    {
                        string srcFilePath = StorageConfig.Instance.GetLocalCachePathOfAudioID(Info.MsgId);
                        string desFilePath = StorageConfig.Instance.GetCachePathOfAudioID(Info.Msg.id);
                        try
                        {
                            FileInfo fileInfo = new FileInfo(srcFilePath);
                            fileInfo.MoveTo(desFilePath);

                            SetDownloadState(DownloadIndicatorState.Downloaded);
                        }
                        catch (System.Exception) {/**ignore**/}
                    }
                }
            }
        }

        // The default text color is RGB 112, 54, 0 on a 0–255 scale. Warrior messages from other
        // players switch to a darker green and replace the text with a localized string.
        Text.color = new Color(112f / 255f, 54f / 255f, 0f);
        Text.text = info.Msg.message;
        DataSysUser dataSys = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
        if (Info.Msg.type == PBChatViewMessage.MessageType.WARRIOR_HELP)
        {
            if (userId != dataSys.ViewUser.userInfo.id)
            {
                Text.color = new Color(0f, 0.5f, 0f);
            }
            Text.text = MultilanguageMgr.GetMutiText("text_1640");
        }
        if (Info.Msg.type == PBChatViewMessage.MessageType.WARRIOR_ROB)
        {
            if (userId != dataSys.ViewUser.userInfo.id)
            {
                Text.color = new Color(0f, 0.5f, 0f);
            }
            // The {0} placeholder gets the name from GetEnemyName, which is empty when the message
            // carries none.
            Text.text = MultilanguageMgr.GetMutiText("text_1650").Replace("{0}", GetEnemyName());
        }

        Title.text = string.Empty;
        // Own messages show a localized label instead of the sender name and tint the voice bubble
        // RGB 153, 208, 26. Other players' messages keep the name and a white bubble.
        if (userId == dataSys.ViewUser.userInfo.id)
        {
            Name.text = MultilanguageMgr.GetMutiText("text_1294");
            Voice.color = new Color(153f / 255f, 208f / 255f, 26f / 255f);
        }
        else
        {
            Voice.color = UnityEngine.Color.white;
        }

        // For alliance rooms, the sender is looked up by id in the local player's alliance member
        // list. The first match sets the title by rank; a sender not found there leaves Title
        // empty.
        if (Info.Msg.roomType == PBChatViewMessage.RoomType.ALLIANCE)
        {
            DataSysUser dataUser = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
            PBViewAllianceSimple simpleAlliance = dataUser.ViewUser.alliance.allianceSimple;

            PBViewAllianceMember member = null;
            foreach (PBViewAllianceMember m in dataUser.ViewUser.alliance.members)
            {
                if (userId == m.id)
                {
                    member = m;
                    break;
                }
            }

            if (member != null)
            {
                if (member.title == (int)LittleEmpire2.GameLogic.AllianceTitle.LEADER)
                {
                    Title.text = MultilanguageMgr.GetMutiText("text_1154");
                }
                else if (member.title == (int)LittleEmpire2.GameLogic.AllianceTitle.VICELEADER)
                {
                    Title.text = MultilanguageMgr.GetMutiText("text_1163");
                }
                else
                {
                    Title.text = MultilanguageMgr.GetMutiText("text_162");
                }
            }
        }

        // Exactly one of the voice bubble and the text label is left active.
        if (Info.Msg.type == PBChatViewMessage.MessageType.VOICE)
        {
            VGo.SetActive(true);
            Text.gameObject.SetActive(false);
        }
        else
        {
            VGo.SetActive(false);
            Text.gameObject.SetActive(true);
            return;
        }
    }

    /// <summary>
    /// Only VOICE messages react. A message with id -1 is still being sent, so its clip is read
    /// from the local recording key. Any read or play exception is swallowed and nothing changes on
    /// screen.
    /// </summary>
    public void OnClickVoice()
    {
        ChatManager.Log("Item clicked.");
        if (Info.Msg.type == PBChatViewMessage.MessageType.VOICE)
        {
            // Item clicked.
            ChatManager.Log("Voice item clicked.");

            if (Info.Msg.id == -1)
            {
                // just read the old data back.
                string filePath = StorageConfig.Instance.GetLocalCachePathOfAudioID(Info.MsgId);
                Logger.LogBlue(filePath);
                try
                {
                    byte[] bytes = File.ReadAllBytes(filePath);
                    playDelegate.Invoke(bytes);
                }
                catch (System.Exception) {/**ignore**/}
            }
            else
            {
                // The sync request is sent before the download request, and both ids are kept.
                // OnSyncMessage moves the indicator to Downloading, and OnDownloadMessage finishes
                // the cycle.
                Action downloadAction = () =>
                {
                    downloadStartSyncReqID = ChatManager.Instance.SendSyncMessage();
                    downloadReqID = ChatManager.Instance.SendDownloadMessage(Info.Msg.id);
                    SetDownloadState(DownloadIndicatorState.WaitingForDownload);
                };
                // Check if such file exists in cache directory.
                string cachePath = StorageConfig.Instance.GetCachePathOfAudioID(Info.Msg.id);
                cached = File.Exists(cachePath);
                // A cached clip is played straight from disk. A failed read falls back to a fresh
                // download, and a missing play callback also sends the item down the download
                // route.
                if (cached && playDelegate != null)
                {
                    try
                    {
                        byte[] bytes = File.ReadAllBytes(StorageConfig.Instance.GetCachePathOfAudioID(Info.Msg.id));
                        playDelegate.Invoke(bytes);
                        SetDownloadState(DownloadIndicatorState.Playing);
                        // MonoBehaviour.Invoke finds the method by its name string, so renaming
                        // ResetVoiceState silently stops the return to Downloaded. That return
                        // happens Duration seconds after playback starts.
                        Invoke("ResetVoiceState", Duration);
                    }
                    catch (System.Exception)
                    {
                        downloadAction();
                    }
                }
                else
                {
                    // Send download message.
                    downloadAction();
                }
            }
        }
    }

    /// <summary>
    /// Called by name through Invoke once a clip's duration has passed.
    /// </summary>
    void ResetVoiceState()
    {
        SetDownloadState(DownloadIndicatorState.Downloaded);
    }

    /// <summary>
    /// Handling is posted to the main thread before any UI object is touched. The id comparison
    /// also runs there, against the id stored at that moment.
    /// </summary>
    void OnSyncMessage(PBChatBaseMessage message)
    {
        MainThreadExecutor.Instance.PostExecution(() =>
        {
            if (message.sync != null && message.sync.commonResponse.id == downloadStartSyncReqID)
            {
                SetDownloadState(DownloadIndicatorState.Downloading);
            }
        });
    }

    void OnDownloadMessage(PBChatBaseMessage message)
    {
        MainThreadExecutor.Instance.PostExecution(() =>
        {
            if (message.messageDownload != null && message.messageDownload.commonResponse.id == downloadReqID)
            {
                // Clearing the ids first means a second reply carrying the same id no longer
                // matches.
                ResetRequestIDs();
                // The clip is kept in the cache, where the next click finds it, and played.
                byte[] voice = message.messageDownload.response != null ? message.messageDownload.response.voice : null;
                if (voice != null)
                {
                    File.WriteAllBytes(StorageConfig.Instance.GetCachePathOfAudioID(Info.Msg.id), voice);
                    cached = true;
                    if (playDelegate != null)
                    {
                        playDelegate.Invoke(voice);
                    }
                }
                // The Playing state and its timed reset are set whether or not the reply carried
                // clip bytes.
                SetDownloadState(DownloadIndicatorState.Playing);
                Invoke("ResetVoiceState", Duration);
            }
        });
    }

    /// <summary>
    /// A closed connection hides both download indicators, but the stored request ids are kept.
    /// </summary>
    void OnConnectionClose()
    {
        MainThreadExecutor.Instance.PostExecution(() =>
        {
            DownloadIndicatorObj.SetActive(false);
            DownloadWaitingIndicatorObj.SetActive(false);
        });
    }

    private enum DownloadIndicatorState
    {
        Sending,
        NotDownloaded,
        WaitingForDownload,
        Downloading,
        Downloaded,
        Playing,
    }

    /// <summary>
    /// Each state sets the active flags of the indicator objects. Downloaded leaves
    /// SendIndicatorObj as it was and stops the play tween at full alpha; Playing starts the tween.
    /// PlayIndicatorObj must carry UISprite and UITweener components for these two states.
    /// </summary>
    void SetDownloadState(DownloadIndicatorState state)
    {
        switch (state)
        {
            case DownloadIndicatorState.Sending:
                PlayIndicatorObj.SetActive(false);
                DownloadWaitingIndicatorObj.SetActive(false);
                DownloadIndicatorObj.SetActive(false);
                SendIndicatorObj.SetActive(true);
                break;
            case DownloadIndicatorState.NotDownloaded:
                PlayIndicatorObj.SetActive(false);
                DownloadWaitingIndicatorObj.SetActive(false);
                DownloadIndicatorObj.SetActive(false);
                SendIndicatorObj.SetActive(false);
                break;
            case DownloadIndicatorState.WaitingForDownload:
                PlayIndicatorObj.SetActive(false);
                DownloadWaitingIndicatorObj.SetActive(true);
                DownloadIndicatorObj.SetActive(false);
                SendIndicatorObj.SetActive(false);
                break;
            case DownloadIndicatorState.Downloading:
                PlayIndicatorObj.SetActive(false);
                DownloadWaitingIndicatorObj.SetActive(false);
                DownloadIndicatorObj.SetActive(true);
                SendIndicatorObj.SetActive(false);
                break;
            case DownloadIndicatorState.Downloaded:
                PlayIndicatorObj.SetActive(true);
                PlayIndicatorObj.GetComponent<UISprite>().alpha = 1f;
                PlayIndicatorObj.GetComponent<UITweener>().enabled = false;
                DownloadWaitingIndicatorObj.SetActive(false);
                DownloadIndicatorObj.SetActive(false);
                break;
            case DownloadIndicatorState.Playing:
                PlayIndicatorObj.SetActive(true);
                PlayIndicatorObj.GetComponent<UITweener>().enabled = true;
                DownloadWaitingIndicatorObj.SetActive(false);
                DownloadIndicatorObj.SetActive(false);
                SendIndicatorObj.SetActive(false);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Searches the KEY_WARRIOR groups of the message content for the nested name pair. The last
    /// match wins, and an empty string is returned when there is none.
    /// </summary>
    string GetEnemyName()
    {
        string enemyName = string.Empty;
        foreach (PBChatViewMessage.MessagePair dataPair in Info.Msg.messageContent.data)
        {
            if (dataPair.key == MessageConst.KEY_WARRIOR)
            {
                foreach (PBChatViewMessage.MessagePair data in dataPair.pair)
                {
                    if (data.key == MessageConst.KEY_WARRIOR_RPOTCT)
                    {
                        enemyName = data.valueString;
                    }
                }
            }
        }

        return enemyName;
    }

    /// <summary>
    /// Copies ids from the nested warrior pairs into static fields on DataSysWarrior, which all
    /// items share. A key that is absent leaves the previous static value in place.
    /// </summary>
    void UpdateWarriorData()
    {
        foreach (PBChatViewMessage.MessagePair dataPair in Info.Msg.messageContent.data)
        {
            if (dataPair.key == MessageConst.KEY_WARRIOR)
            {
                foreach (PBChatViewMessage.MessagePair data in dataPair.pair)
                {
                    if (data.key == MessageConst.KEY_WARRIOR_CITY_ID)
                    {
                        DataSysWarrior.HelpUserId = data.valueLong;
                    }
                    if (data.key == MessageConst.KEY_WARRIOR_SELF_CITY_ID)
                    {
                        DataSysWarrior.RobUserId = data.valueLong;
                    }
                    if (data.key == MessageConst.KEY_WARRIOR_SLAVEBUILD_ID)
                    {
                        DataSysWarrior.SlaveBuildingId = data.valueLong;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Only other players' warrior messages react. Help and rob differ in the flag passed to the
    /// validity check, the preparation type and the battle type. The battle only starts from the
    /// callback given to the preparation frame, and that frame is only opened after a non-null,
    /// successful reply.
    /// </summary>
    public void OnClkText()
    {
        DataSysUser dataUser = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
        if (userId != dataUser.ViewUser.userInfo.id)
        {
            if (Info.Msg.type == PBChatViewMessage.MessageType.WARRIOR_HELP)
            {
                // The static warrior ids are written before the validity check is sent.
                UpdateWarriorData();
                HttpCityDefenseSender.SendCheckValidMessage(true, delegate(PBBaseMessage req, PBBaseMessage msg)
                {
                    if (msg != null)
                    {
                        var tMsg = msg.checkValid;
                        if (tMsg.commonResponse.success == true)
                        {     
                            FightHeroPrepareFrame.Instance.OpenFightHeroPrepare(delegate()
                            {
                                Battle3DState.EnterBattle(EBattle3DType.eHelpCityDefense);
                            }, FightHeroPrepareFrame.EPrepareType.eHelpDefense);
                        }
                    }
                });
            }
            else if (Info.Msg.type == PBChatViewMessage.MessageType.WARRIOR_ROB)
            {
                UpdateWarriorData();
                HttpCityDefenseSender.SendCheckValidMessage(false, delegate(PBBaseMessage req, PBBaseMessage msg)
                {
                    if (msg != null)
                    {
                        var tMsg = msg.checkValid;
                        if (tMsg.commonResponse.success == true)
                        {      
                            FightHeroPrepareFrame.Instance.OpenFightHeroPrepare(delegate()
                            {
                                Battle3DState.EnterBattle(EBattle3DType.eRobSlave);
                            }, FightHeroPrepareFrame.EPrepareType.eNormal);
                        }
                    }
                });
            }
        }
    }

    /// <summary>
    /// Own messages are ignored. The frame fetched from the frame manager gets the id, user type
    /// and name, and the dialog is then shown through PlayerInteractionFrame.Instance.
    /// </summary>
    public void PlayerContact()
    {
        DataSysUser dataUsr = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
        DataSysFriends dataFriend = (DataSysFriends)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_FRIENDS);
        if (userId != dataUsr.ViewUser.userInfo.id)
        {
            PlayerInteractionFrame frame = App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.PlayerInteractionFrame) as PlayerInteractionFrame;
            frame.UserId = userId;
            frame.UserType = dataFriend.GetOtherUserType(userId);
            frame.Text = userName;
            PlayerInteractionFrame.Instance.ShowFrame(userId, dataFriend.GetOtherUserType(userId));
        }
    }

    /// <summary>
    /// When an XDataTalkVoiceItem sits on the same object, its enabled flag and UI references
    /// replace this component's. Awake runs before Start, so the copied references are in place
    /// before the handlers are subscribed.
    /// </summary>
    void Awake()
    {
        XDataTalkVoiceItem ts = this.GetComponent<XDataTalkVoiceItem>();
        if (ts != null)
        {
            this.enabled = ts.enabled;
            Name = ts.Name;
            Title = ts.Title;
            Text = ts.Text;
            Voice = ts.Voice;
            Dur = ts.Dur;
            VGo = ts.VGo;
            DownloadWaitingIndicatorObj = ts.DownloadWaitingIndicatorObj;
            DownloadIndicatorObj = ts.DownloadIndicatorObj;
            PlayIndicatorObj = ts.PlayIndicatorObj;
            SendIndicatorObj = ts.SendIndicatorObj;
            VipGo = ts.VipGo;
            AvatarIcon = ts.AvatarIcon;
            DateTimeLabel = ts.DateTimeLabel;
        }
    }
}
