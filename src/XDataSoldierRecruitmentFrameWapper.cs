/*
 * Holds Desc and TotalCostGold labels and three GameObjects for time, space and a group, and binds
 * with CodeUpdateManager on Awake.
 */
using UnityEngine;

public class XDataSoldierRecruitmentFrameWapper : MonoBehaviour
{
    public UILabel Desc;
    public GameObject TotalLeftTime;
    public GameObject LeftSpace;
    public GameObject Group;
    public UILabel TotalCostGold;

    // Use this for initialization
    void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
    }
    void Start()
    {

    }
}
