using UnityEngine;

/// <summary>
/// Prefab half of ABeventItem: one event of the alliance battle report, with its replay button.
/// </summary>
public class XDataABeventItem : MonoBehaviour
{
    public UISprite LeftIcon;
    public UILabel LeftName;
    public UISprite RightIcon;
    public UILabel RightName;
    public UILabel LeftResult;
    public UILabel RightResult;
    public UILabel EventTime;
    public UILabel TextDesc;
    public UILabel LeftScore;
    public UILabel RightScore;
    public UISprite LeftScoreIcon;
    public UISprite RightScoreIcon;
    public GameObject PlayBackItemRoot;

    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
    }
}
