using UnityEngine;

/// <summary>
/// Prefab half of ABdataItem: a statistics row of the alliance battle report.
/// </summary>
public class XDataABdataItem : MonoBehaviour
{
    public UILabel Title;
    public UILabel LeftDate;
    public UILabel RightDate;
    public UISprite BackColorSprite;

    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
    }
}
