using System;
using System.Collections;
using System.Collections.Generic;
using com.zenmera.ralrorexserver.proto.chat;
using LittleEmpire2;
using LittleEmpire2.Base.InfiniteList;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.Chat;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using NSpeex;
using UnityEngine;

/// <summary>
/// The chat frame: the lines of the world or the alliance channel, typed text or the speak
/// button, and the horns (SuoNa items) that lift the wait between two lines. While it is open it
/// asks the chat server for new lines every few seconds; the answers land in DataSysTalk.
/// </summary>
public class TalkFrameWrapper : MonoBehaviour
{
    private const float SyncInterval = 5f;
    // A voice message is Speex, narrow band (8 kHz, 160 samples a frame), each frame after its
    // length in four bytes.
    private const int VoiceFrequency = 8000;
    private const int VoiceFrameSize = 160;

    public GameObject SpeakFlag;
    public GameObject TextFlag;
    public GameObject BtnSpeak;
    public GameObject BtnSend;
    public GameObject VoiceItem;
    public AudioSource RecordAudio;
    public GameObject Panel;
    public GameObject Grid;
    public UILabel Text;
    public UIInput Inp;
    /// <summary>
    /// The channel shown, as PBChatViewMessage.RoomType: 0 world, 1 alliance.
    /// </summary>
    public int Channel;
    public GameObject WorldChannelAttr;
    public GameObject AllianceChannelAttr;
    public UILabel LabaNum;
    public UISprite TalkCountdownSprite;
    public UILabel TalkCountdownLabel;
    public UILabel Dbg;
    public UILabel TipInfo;
    public UILabel LabelUnReadAllianceMsgNum;

    private InfiniteListPopulator listPopulator;
    private float nextSyncTime;
    private int seenAllianceMsgNum;

    void Awake()
    {
        XDataTalkFrameWrapper xData = GetComponent<XDataTalkFrameWrapper>();
        if (xData != null)
        {
            enabled = xData.enabled;
            SpeakFlag = xData.SpeakFlag;
            TextFlag = xData.TextFlag;
            BtnSpeak = xData.BtnSpeak;
            BtnSend = xData.BtnSend;
            VoiceItem = xData.VoiceItem;
            RecordAudio = xData.RecordAudio;
            Panel = xData.Panel;
            Grid = xData.Grid;
            Text = xData.Text;
            Inp = xData.Inp;
            Channel = xData.Channel;
            WorldChannelAttr = xData.WorldChannelAttr;
            AllianceChannelAttr = xData.AllianceChannelAttr;
            LabaNum = xData.LabaNum;
            TalkCountdownSprite = xData.TalkCountdownSprite;
            TalkCountdownLabel = xData.TalkCountdownLabel;
            Dbg = xData.Dbg;
            TipInfo = xData.TipInfo;
            LabelUnReadAllianceMsgNum = xData.LabelUnReadAllianceMsgNum;
            if (xData.listPopulator != null)
            {
                listPopulator = xData.listPopulator.gameObject.GetComponent<InfiniteListPopulator>();
                if (listPopulator == null)
                {
                    listPopulator = xData.listPopulator.gameObject.AddComponent<InfiniteListPopulator>();
                }
            }
        }
        if (listPopulator == null)
        {
            listPopulator = GetComponentInChildren<InfiniteListPopulator>();
        }
    }

    void OnEnable()
    {
        MessageDistributor.Instance.OnSyncMessage += OnSyncMessage;
    }

    void OnDisable()
    {
        // As in TalkVoiceItem: during shutdown the distributor may be gone already.
        if (MessageDistributor.InstanceAvailable())
        {
            MessageDistributor.Instance.OnSyncMessage -= OnSyncMessage;
        }
    }

    void Update()
    {
        if (Time.time >= nextSyncTime)
        {
            nextSyncTime = Time.time + SyncInterval;
            ChatManager.Instance.SendSyncMessage();
        }
        RefreshCountdown();
    }

    /// <summary>
    /// Called by TalkFrame each time it opens. The cross arena chat has the world channel only.
    /// </summary>
    public void InitTalkUI()
    {
        if (TalkFrame.IsCrossArena)
        {
            Channel = (int)PBChatViewMessage.RoomType.WORLD;
        }
        ChangeTalkType(TalkFrame.IsSpeak);
        SetLabaNum();
        ChangeChannel(Channel);
        nextSyncTime = 0f;
    }

    /// <summary>
    /// Speak mode shows the speak button, text mode the input field and the send button.
    /// </summary>
    public void ChangeTalkType(bool isSpeak)
    {
        SpeakFlag.SetActive(isSpeak);
        TextFlag.SetActive(!isSpeak);
        BtnSpeak.SetActive(isSpeak);
        BtnSend.SetActive(!isSpeak);
        Inp.gameObject.SetActive(!isSpeak);
    }

    /// <summary>
    /// Shows the lines of one channel (a PBChatViewMessage.RoomType value), newest at the bottom.
    /// </summary>
    public void ChangeChannel(int channel)
    {
        Channel = channel;
        WorldChannelAttr.SetActive(Channel == (int)PBChatViewMessage.RoomType.WORLD);
        AllianceChannelAttr.SetActive(Channel == (int)PBChatViewMessage.RoomType.ALLIANCE);
        RefreshList();
    }

    /// <summary>
    /// The number of horns in the bag.
    /// </summary>
    public void SetLabaNum()
    {
        DataSysItem itemSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ITEM) as DataSysItem;
        LabaNum.text = itemSys.GetItemCount(GlobalType.SuoNa).ToString();
    }

    /// <summary>
    /// Sends the typed line to the shown channel. Within the wait after the last line the player
    /// is asked to use or buy a horn instead; HttpItemHandle lifts the wait once a horn is bought
    /// or used and calls this again.
    /// </summary>
    public void OnSend()
    {
        string text = Inp.value;
        if (string.IsNullOrEmpty(text) || text.Trim().Length == 0)
        {
            return;
        }
        DataSysTalk talk = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_TALK) as DataSysTalk;
        bool alliance = Channel == (int)PBChatViewMessage.RoomType.ALLIANCE;
        if (alliance ? talk.IsAllianceForbidden : talk.IsForbidden)
        {
            GameLogicUtil.UseLaba();
            return;
        }
        ChatManager.Instance.SendChatMessage((PBChatViewMessage.RoomType)Channel, text);
        if (alliance)
        {
            talk.IsAllianceForbidden = true;
            talk.AllianceDuring = 0;
        }
        else
        {
            talk.IsForbidden = true;
            talk.ForbidderDuring = 0;
        }
        Inp.value = string.Empty;
        nextSyncTime = 0f;
    }

    void OnSyncMessage(PBChatBaseMessage message)
    {
        // Answers are read off the main thread; the list is rebuilt on it.
        MainThreadExecutor.Instance.PostExecution(RefreshList);
    }

    private void RefreshList()
    {
        DataSysTalk talk = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_TALK) as DataSysTalk;
        ArrayList lines = new ArrayList();
        int allianceMsgNum = 0;
        foreach (TalkItemInfo info in talk.TalkInfos)
        {
            if (info.Msg.roomType == PBChatViewMessage.RoomType.ALLIANCE)
            {
                allianceMsgNum++;
            }
            if ((int)info.Msg.roomType == Channel)
            {
                info.PlayVoice = PlayVoice;
                lines.Add(info);
            }
        }
        listPopulator.InitTableView(lines, lines.Count - 1);

        // Alliance lines that came while the world channel was shown count as unread.
        if (Channel == (int)PBChatViewMessage.RoomType.ALLIANCE)
        {
            seenAllianceMsgNum = allianceMsgNum;
        }
        int unread = allianceMsgNum - seenAllianceMsgNum;
        LabelUnReadAllianceMsgNum.gameObject.SetActive(unread > 0);
        LabelUnReadAllianceMsgNum.text = unread.ToString();
    }

    /// <summary>
    /// Plays a voice message of the list through the frame's audio source.
    /// </summary>
    private void PlayVoice(byte[] voice)
    {
        SpeexDecoder decoder = new SpeexDecoder(BandMode.Narrow, true);
        List<float> samples = new List<float>();
        for (int i = 0; i + 4 <= voice.Length; )
        {
            int length = BitConverter.ToInt32(voice, i);
            short[] frame = new short[Math.Max(length, VoiceFrameSize)];
            int count = decoder.Decode(voice, i + 4, length, frame, 0, false);
            for (int k = 0; k < count; k++)
            {
                samples.Add((float)frame[k] / short.MaxValue);
            }
            i += 4 + length;
        }
        RecordAudio.clip = AudioClip.Create("Voice", samples.Count, 1, VoiceFrequency, false);
        RecordAudio.clip.SetData(samples.ToArray(), 0);
        RecordAudio.Play();
    }

    private void RefreshCountdown()
    {
        DataSysTalk talk = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_TALK) as DataSysTalk;
        bool alliance = Channel == (int)PBChatViewMessage.RoomType.ALLIANCE;
        bool waiting = alliance ? talk.IsAllianceForbidden : talk.IsForbidden;
        int duration = alliance ? ChatManager.Instance.AllianceSendDuration : ChatManager.Instance.SendDuration;
        int passed = alliance ? talk.AllianceDuring : talk.ForbidderDuring;
        TalkCountdownSprite.gameObject.SetActive(waiting);
        TalkCountdownLabel.gameObject.SetActive(waiting);
        if (waiting && duration > 0)
        {
            TalkCountdownSprite.fillAmount = 1f - (float)passed / duration;
            TalkCountdownLabel.text = Mathf.Max(duration - passed, 0).ToString();
        }
    }
}
