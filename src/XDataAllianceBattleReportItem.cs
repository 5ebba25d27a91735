using UnityEngine;

/// <summary>
/// Prefab half of AllianceBattleReportItem: one alliance battle of the report list, left side against right side.
/// </summary>
public class XDataAllianceBattleReportItem : MonoBehaviour
{
    public XDataLotteryItem LeftIcon;
    public UILabel LeftName;
    public UILabel LeftRank;
    public UILabel LeftScore;
    public GameObject LeftWinObj;
    public GameObject LeftWinLose;
    public GameObject LeftPinLose;
    public XDataLotteryItem RightIcon;
    public UILabel RightName;
    public UILabel RightRank;
    public UILabel RightScore;
    public GameObject RightWinObj;
    public GameObject RightWinLose;
    public GameObject RightPinLose;
    public UILabel BattleTime;

    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
    }
}
