/*
 * Selection container with a selected-count label and a gained-experience label; it binds with
 * CodeUpdateManager on wake.
 */
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.UI.FrameAssistantScript.Artifact;
using UnityEngine;

public class XDataEnhanceInputSelectionContainter : MonoBehaviour
{
    /// <summary>
    /// A constant of 6 that other classes can read as
    /// XDataEnhanceInputSelectionContainter.MaxSelectionCount.
    /// </summary>
    public const int MaxSelectionCount = 6;

    /// <summary>
    /// 选择数量标签。
    /// </summary>
    public UILabel SelectedCountLabel;

    /// <summary>
    /// 获得经验标签。
    /// </summary>
    public UILabel GainExpLabel;

    // Use this for initialization
    void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, gameObject);
    }

	void Start()
    {
	    
	}

}
