/*
 * Gathers the main screen's Inspector-assigned references (resource displays, head icon,
 * indicators, activity buttons, chat and notice widgets, server time and position objects) in one
 * component so other code can reach them, and on Awake registers its GameObject with the
 * CodeUpdateManager singleton. Nothing in this class reads or changes these fields.
 */
using LittleEmpire2.GameLogic;
using UnityEngine;
using LittleEmpire2.GameLogic.Data;

public class XDataMainUIFrameWapper : MonoBehaviour
{
	// 资源
	public GameObject Gold;
	public GameObject Population;
	public GameObject Mojo;
	public GameObject UserLevel;
	public GameObject Name;
	public GameObject Exp;
	public UISprite HeadIcon;
	public GameObject NewMailIndicator;

	public GameObject AdventureIndicatorObj;
	public UILabel Power;
	public UILabel Stamina;
	public UILabel Vip;
	public UILabel Xp;
	public GameObject ResBar;

	public GameObject TaskIcon;
	public GameObject DailyTaskIcon;
	public GameObject BagIcon;

    public GameObject FirstBuyActBtn;
    public GameObject SignActBtn;
    public GameObject CircleActBtn;
    public GameObject ActivityBtn;
    public GameObject ServerPartyBtn;

    public GameObject IndicatorSignIn;
    public GameObject IndicatorFirstBuy;
    public GameObject IndicatorFriend;
    public GameObject IndicatorBuilding;
    public GameObject IndicatorCycleAct;
    public GameObject IndicatorServerParty;
    /// <summary>
    /// These three flags are plain public bools that default to false; no code in this class sets
    /// or reads them, so their values come from the Inspector or from outside callers.
    /// </summary>
    public bool bIndicatorSignIn = false;
    public bool bIndicatorLogin = false;
    public bool bIndicatorNewLv = false;
    public GameObject IndicatorHeroToBattle;
    public GameObject IndicatorActivity;
    public UILabel ActivityIndicatorNum;
    public GameObject IndicatorChat;
    public UILabel ChatNum;

    public GameObject ShareActBtn;

	//聊天及推送
	public GameObject NoticeGo;
	public UILabel NoticeInfo;
	public TweenPosition NoticeInfoTp;
    public GameObject ChatRoot;
    public UILabel ChatContent;
    public AudioSource RecordAudio;
    public UISprite TalkCountdownSprite;
	public UILabel TalkCountdownLabel;

    public GameObject IndicatorExp;

    public GameObject ExpandBtn;

    public UILabel ServerTime;
    public GameObject CircleActivityPos;
    public GameObject FirstBuyPos;
    public GameObject ServerPartyPos;

    void Awake() {
        // GetType().Name yields the runtime class name without namespace, here
        // "XDataMainUIFrameWapper", so renaming the class changes the key passed to bind.
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name,gameObject);
    }

    // Use this for initialization
    void Start () {
		
	}
}
