/*
 * Carries label and sprite references for a gem synthesis frame, set in the inspector. The class
 * adds no logic beyond Awake passing its runtime type name and GameObject to CodeUpdateManager.
 */
using UnityEngine;

public class XDataGemSynthesisFrameWrapper : MonoBehaviour
{
    public UILabel SynthesisNum;
    public UILabel CostNum;
    public UISprite TargetIcon;
    public UISprite CostIcon;
    public UILabel BeforeName;
    public UILabel AfterName;
    public UILabel BeforeAtt;
    public UILabel AfterAtt;
    public UILabel Gold;

    void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
    }

    //程序部分
    // Use this for initialization
    void Start()
    {
    }
}
