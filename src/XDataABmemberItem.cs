using UnityEngine;

/// <summary>
/// Prefab half of ABmemberItem: one member row of the alliance battle report.
/// </summary>
public class XDataABmemberItem : MonoBehaviour
{
    public UILabel Level;
    public UILabel Name;
    public UILabel Honor;
    public UILabel Score;
    public UILabel Defense;
    public UISprite StateIcon;
    public UISprite NoFirst;
    public UISprite NoSec;
    public UISprite Back;

    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
    }
}
