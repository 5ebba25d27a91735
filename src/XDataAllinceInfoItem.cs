using UnityEngine;

/// <summary>
/// Prefab half of AllinceInfoItem: one alliance of the alliance list, with its rank digits.
/// </summary>
public class XDataAllinceInfoItem : MonoBehaviour
{
    public XDataLotteryItem Icon;
    public UILabel Score;
    public UILabel Name;
    public UILabel PeopleNum;
    public UILabel InApplyState;
    public UISprite NoFirst;
    public UISprite NoSec;
    public UISprite NoThi;
    public UISprite Back;
    public UILabel NoRankLabel;

    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
    }
}
