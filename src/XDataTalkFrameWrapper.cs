/*
 * Holds flag, button, voice, audio, grid, input and label references, an int Channel and an
 * infinite list populator, and binds with CodeUpdateManager on Awake.
 */
using UnityEngine;
using LittleEmpire2.Base.InfiniteList;

public class XDataTalkFrameWrapper : MonoBehaviour {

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
    /// Has no initializer, so Channel starts at 0 until set in the Inspector.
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

    public XDataInfiniteListPopulator listPopulator;

	// Use this for initialization
	void Awake () {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name,this.gameObject);
	}
	
	void Start () {
	
	}
}
