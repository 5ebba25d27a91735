/*
 * Holds widgets, a hero view record, a type value and two progress bars for one selectable entry.
 * Awake registers the GameObject with CodeUpdateManager.
 */
using UnityEngine;
using view;

public class XDataHeroChooseItem : MonoBehaviour
{
    public UILabel Name;
    public UILabel Level;
    public UISprite HeadIcon;
    public UISprite BackIcon;
    public UISprite LevelIcon;
    public UnityEngine.GameObject IconView;
    public UnityEngine.GameObject GOSelected;
    public UnityEngine.GameObject GOSoulFlag;
    public UnityEngine.GameObject DeadMask;
    public PBViewHero Info = null;
    /// <summary>
    /// TypeForNormal is static, so it is initialized before any instance exists and type starts at
    /// 1 even though it is declared later. Unity does not serialize the static, and a saved type
    /// value overrides this default.
    /// </summary>
    public int type = TypeForNormal;
    public static int TypeForNormal = 1;
    public UILabel LabelSoulNumber;
    public XDataProgressBarView hpProgress = null;
    public XDataProgressBarView energyProgress = null;

    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(base.GetType().Name, base.gameObject);
    }

    private void Start()
    {
    }
}
