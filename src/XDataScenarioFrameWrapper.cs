/*
 * Holds arrays of NPC subtitle groups, title labels, XDataTypewritterLabelEffect components and
 * indicators, plus a line label and left and right anchors, and registers its GameObject with the
 * CodeUpdateManager singleton on Awake.
 */
using LittleEmpire2.GameLogic.Data;
using UnityEngine;

public class XDataScenarioFrameWrapper : MonoBehaviour
{
    public GameObject[] NPCSubtitleGroups;
    public UILabel[] NPCTitleLabels;
	public XDataTypewritterLabelEffect[] NPCLabelEffects;
    public GameObject[] IndicatorObjs;
    public UILabel BlackNPCLineLabel;
	public Transform NPCLeftAnchor;
	public Transform NPCRightAnchor;

    void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
    }    // Use this for initialization
    void Start()
    {

    }
}
