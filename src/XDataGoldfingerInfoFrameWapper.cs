/*
 * Holds seven inspector-assigned UILabel references. On Awake it passes the runtime type name and
 * this GameObject to CodeUpdateManager.
 */
using UnityEngine;

public class XDataGoldfingerInfoFrameWapper : MonoBehaviour
{
    public UILabel Name;
    public UILabel Desc;
    public UILabel LeftCount;
    public UILabel DiamondNum;
    public UILabel GoldNum;
    public UILabel TotalGoldNum;
    public UILabel GoldTimes;

    void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
    }

    void Start()
    {
    }
}
