/*
 * Gem inlay slot holding a gem id, a slot number, a slot state, an icon, text labels, a scale
 * tween and an add icon; it binds with CodeUpdateManager on wake.
 */
using LBE;
using LittleEmpire2.GameLogic;
using UnityEngine;

public class XDataGemInlayItem : MonoBehaviour
{
    public int GemGid;
    public int SoltNum;
    /// <summary>
    /// Holds eNoGemFit, the enum's zero value, until it is set.
    /// </summary>
    public EGemSoltCurState State;
    public UISprite Icon;
    public UILabel MainText;
    public UILabel Att;
    public TweenScale ScaleScript;
    public UISprite AddIcon;

    /// <summary>
    /// The explicit values 0 to 8 keep each state's number fixed even if the members are reordered.
    /// </summary>
    public enum EGemSoltCurState
    {
        eNoGemFit = 0,
        eNoGemFitAndLevelNotEnough = 1,//因为等级不够，暂时没有宝石可以镶嵌，请先去合成
        eCanInlay = 2,
        eLevelNotEnough = 3,//可以镶嵌，但是等级不够
        eAlreadyInlayed = 4,
        eCanSynThesis = 5, //可以镶嵌，但必须先合成
        eCanSynThesisButLevelNotEnough = 6,//可以镶嵌，但必须先合成，等级不够
        ePreviewInlayed = 7,
        ePreviewNotInlayed = 8
    }

   
    void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, gameObject);
    }

	void Start()
    {

	}
}
