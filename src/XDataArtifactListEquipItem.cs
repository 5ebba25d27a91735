/*
 * Equipment row in an artifact-style list. It holds name, wearer, attribute, passive skill and
 * experience labels, an icon view, a right-button label and a selection container, and binds with
 * the CodeUpdateManager singleton on wake.
 */
using LBE;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.UI.FrameAssistantScript.Artifact;
using UnityEngine;


/// <summary>
/// 通用神器列表排序面板。
/// </summary>
public class XDataArtifactListEquipItem : MonoBehaviour
{
    /// <summary>
    /// A compile-time constant of 3, readable without an instance as
    /// XDataArtifactListEquipItem.AbsorbQualityWarningLevel.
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
    public UILabel RightButtonLabel;

    public XDataEnhanceInputSelectionContainter SelectionContainer;

    // Use this for initialization
    void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, gameObject);

    }

    void Start()
    {

    }
}
