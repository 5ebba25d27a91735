/*
 * Gem row with icon, background, frame, and name, count, select and attribute labels, plus a
 * selection indicator with its tween and a click-behavior setting. It binds with CodeUpdateManager
 * on wake.
 */
using LBE;
using LittleEmpire2.GameLogic;
using UnityEngine;


/// <summary>
/// 通用宝石列表排序面板。
/// </summary>
public class XDataGemListItem : MonoBehaviour
{
    public UISprite IconSprite;
    public XDataItemBackground IconBg;
    public XDataItemFrame IconFrame;
    public UILabel NameLabel;
    public UILabel CountLabel;
    public UILabel SelectLabel;
    public UILabel AttrLabel;

    public GameObject SelectIndicatorObj;
    public UITweener SelectedTween;
    /// <summary>
    /// Left unset, this is Select, the enum's first member and zero value.
    /// </summary>
    public ItemClickBehavior ClickBehavior;

    // Use this for initialization
    void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, gameObject);
    }

    void Start()
    {

    }

    public enum ItemClickBehavior
    {
        /// <summary>
        /// 选择该物品。
        /// </summary>
        Select,
        /// <summary>
        /// 唤出对应的信息面板。
        /// </summary>
        ShowInfoPanel,
    }

}
