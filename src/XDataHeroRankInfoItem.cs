using UnityEngine;

/// <summary>
/// Prefab half of HeroRankInfoItem: a row of the hero rank list.
/// </summary>
public class XDataHeroRankInfoItem : MonoBehaviour
{
    public UISprite NoFirst;
    public UISprite NoSec;
    public UISprite NoThi;
    public XDataCrusadeHeroItem Icon;
    public UILabel HeroName;
    public UILabel Level;
    public UILabel Score;
    public UILabel Name;
    public UISprite Bg;

    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
    }
}
