/*
 * Artifact row that has the equip row's labels and icon view. It also holds a right-button object,
 * an artifact indicator, a count label and a selection marker with its own count, and binds with
 * the CodeUpdateManager singleton on wake.
 */
using LBE;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.UI.FrameAssistantScript.Artifact;
using UnityEngine;


/// <summary>
/// 通用神器列表排序面板。
/// </summary>
public class XDataArtifactListItem : MonoBehaviour
{
    /// <summary>
    /// Has the same value, 3, as the equip row's constant, but the two are separate declarations,
    /// so changing one leaves the other unchanged.
    /// </summary>
    public const int AbsorbQualityWarningLevel = 3;

    /// <summary>
    /// 名词及数值标签。
    /// </summary>
    public UILabel NameLabel;
    public UILabel WearerLabel;
    public UILabel[] AttrNameLabels;
    public UILabel PassiveSkillLabel;
    public UILabel EXPLabel;

    /// <summary>
    /// 通用图标控制器。
    /// </summary>
    public XDataRichIconView IconView;

    /// <summary>
    /// 用于显示右键功能的标签（“屏蔽”/“取消”……）
    /// </summary>
    public GameObject RightButtonObj;
    public UILabel RightButtonLabel;
    public GameObject ArtifactIndicatorObj;
    public XDataEnhanceInputSelectionContainter SelectionContainer;
    public UILabel CountLabel;

    public GameObject SelectObj;
    public UILabel SelectCount;

    // Use this for initialization
    void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, gameObject);

    }

    void Start()
    {

    }

    public void OnItemSelect()
    {

    }


}
