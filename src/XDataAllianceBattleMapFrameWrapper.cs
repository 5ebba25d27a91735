/*
 * Holds the inspector-assigned widgets of a two-sided battle map: left and right icon, name, score
 * and time labels, a countdown, player info, buttons, item templates with their grids, result
 * groups and tweeners. Awake hands the type name and game object to CodeUpdateManager, and Start
 * does nothing. The component itself reads or writes none of these fields.
 */
using UnityEngine;

public class XDataAllianceBattleMapFrameWrapper : MonoBehaviour
{
    /// <summary>
    /// These four Left* fields mirror the Right* fields below; nothing here forces both sides to be
    /// assigned.
    /// </summary>
    public XDataLotteryItem LeftIcon;
    public  UILabel LeftName;
    public  UILabel LeftScore;
    public UILabel LeftFightTime;

    //右
    public XDataLotteryItem RightIcon;
    public UILabel RightName;
    public UILabel RightScore;
    public UILabel RightFightTime;

   //倒计时
    public UILabel CountdownMessageLabel;
    public UILabel CountdownLabel;

   //玩家
    public UILabel PlayerLevelLabel;
    public UILabel PlayerNameLabel;
    public UILabel PlayerPowerLabel;
    public UILabel ViewModeLabel;
    public UILabel LeftFightMessageLabel;
    public UILabel LeftFightCountLabel;

   //按钮
    public UIButton ViewSelfButton;
    public UIButton ViewOppoButton;
    public UIButton FightButton;
    public UIButton RecommendButton;
 
    /// <summary>
    /// Item objects are kept beside the grid each one seems meant to fill; this class never clones
    /// or positions them.
    /// </summary>
    public GameObject BloodItem;
    public UIGrid BloodGrid;
    public GameObject CountdownBannerObj;
    public GameObject AvatarItem;
    public UIGrid AvatarGrid;

    public XDataHeroUIItem HeroUIItem;

    public GameObject HeroUIGroupObj;

    /// <summary>
    /// A camera reference kept on the component; it is null unless assigned in the inspector.
    /// </summary>
    public Camera uiCamera;
    public GameObject WinGroup;
    public GameObject LoseGroup;
    public GameObject DrawGroup;

    /// <summary>
    /// Three separate tweeners; this component neither plays nor resets any of them.
    /// </summary>
    public UITweener ViewPrevTweener;
    public UITweener ViewNextTweener;
    public UITweener SwitchingTween;

    void Awake()
    {
        // Awake runs once per instance, and only after the game object is first active, so binding
        // waits for an inactive frame to be shown.
        CodeUpdateManager.Instance.bind(this.GetType().Name, this.gameObject);
    }
	// Use this for initialization
	void Start () {
	
	}
}
