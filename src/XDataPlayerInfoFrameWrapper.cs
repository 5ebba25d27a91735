/*
 * Holds Inspector-assigned widgets for a player info view (head icon, nickname and Sign labels,
 * action buttons, and the Power and Stamina labels with two left-time labels each) and on Awake
 * registers its GameObject with the CodeUpdateManager singleton; it never writes to them.
 */
using LittleEmpire2.GameLogic.Data;
using UnityEngine;

public class XDataPlayerInfoFrameWrapper : MonoBehaviour
{
    public UILabel Lv;
    public UILabel Xp;
    public UISprite HeadIcon;
    public UILabel NickName;
    public UILabel Vip;
    public UILabel Sign;
    public UILabel Id;
	public GameObject QuitBtnObj;
	public GameObject FeedbackBtnObj;
	public GameObject ChargeBtn;
	public GameObject ChangeAccBtnObj;

    public UILabel Power;
    public UILabel NextPLeftTime;
    public UILabel AllPLeftTime;

    public UILabel Stamina;
    public UILabel NextStLeftTime;
    public UILabel AllStLeftTime;
    void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
    }
    // Use this for initialization
    void Start()
    {
    
    }
}
