/*
 * Holds the widgets of a detailed report split into four tabs, each with its own infinite list
 * populator, root object and button mask, plus left and right summary labels. All references come
 * from the inspector; Awake hands the type name and object to CodeUpdateManager and Start is
 * empty. Which tab is shown is not decided here.
 */
using UnityEngine;

public class XDataAllianceBattleReportDetailFrameWrapper : MonoBehaviour
{
    /// <summary>
    /// The Left* and Right* groups each have four fields: an icon, then name, rank and score
    /// labels.
    /// </summary>
    public XDataLotteryItem LeftIcon;
    public UILabel LeftName;
    public UILabel LeftRank;
    public UILabel LeftScore;

   //右
    public XDataLotteryItem RightIcon;
    public UILabel RightName;
    public UILabel RightRank;
    public UILabel RightScore;

   //榜
    public LittleEmpire2.Base.InfiniteList.XDataInfiniteListPopulator listPopulatorData;

    //榜
    public LittleEmpire2.Base.InfiniteList.XDataInfiniteListPopulator listPopulatorEvent;

    //榜
    public LittleEmpire2.Base.InfiniteList.XDataInfiniteListPopulator listPopulatorMyArmy;

    //榜
    public LittleEmpire2.Base.InfiniteList.XDataInfiniteListPopulator listPopulatorEmenyArmy;


    /// <summary>
    /// A root above the tab areas, kept apart from the four per-tab roots that follow.
    /// </summary>
    public GameObject MainDataRoot;

    /// <summary>
    /// The four roots, the four masks below and the four populators each share the order Data,
    /// Event, MyArmy, Enemy.
    /// </summary>
    public GameObject DataRoot;
    public GameObject EventRoot;
    public GameObject MyArmyRoot;
    public GameObject EnemyRoot;

    /// <summary>
    /// Mask objects kept per tab button; this class toggles none of them.
    /// </summary>
    public GameObject DataButtonMask;
    public GameObject EventButtonMask;
    public GameObject MyArmyButtonMask;
    public GameObject EnemyButtonMask;

    void Awake()
    {
        // Binding happens in Awake, before Start, so any caller looking this object up by name can
        // find it from the first frame.
        CodeUpdateManager.Instance.bind(this.GetType().Name, this.gameObject);
    }
	// Use this for initialization
	void Start () {
	
	}
}
