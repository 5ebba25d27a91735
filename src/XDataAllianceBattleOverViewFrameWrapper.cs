/*
 * Holds the widgets of a two-sided overview (icons, names, ranks), a list populator, a timer
 * block, an opponent area and a change-player button, all assigned in the inspector. Awake passes
 * the runtime type name and object to CodeUpdateManager.
 */
using UnityEngine;

public class XDataAllianceBattleOverViewFrameWrapper : MonoBehaviour
{
    /// <summary>
    /// Left and right sides each have an icon, a name and a rank label.
    /// </summary>
    public XDataLotteryItem LeftIcon;
    public UILabel LeftName;
    public UILabel LeftRank;

    //右
    public XDataLotteryItem RightIcon;
    public UILabel RightName;

    public UILabel RightRank;

   //榜
    public LittleEmpire2.Base.InfiniteList.XDataInfiniteListPopulator listPopulator;

   //倒计时
    public GameObject TimeObject;
    public UILabel TimeDesc;
    public UILabel Timer;

   //挑战
    public GameObject OppObject;


   //按钮
    public GameObject NoOppHint;
    public GameObject ChangeFightPlayerButton;

    void Awake()
    {
        // Because GetType().Name is used, a subclass would bind under its own name, not this one.
        CodeUpdateManager.Instance.bind(this.GetType().Name, this.gameObject);
    }
	// Use this for initialization
	void Start () {
	
	}
}
