/*
 * Holds a gem acquire view: synthesis, inlay and back buttons, a gem item frame, a scroll view and
 * grid with an item template, center and gold cost labels, a stack parent with its item, synthesis
 * and instance panels, a gem center object and a focus label. It also has a bool flag that starts
 * false. Awake binds the GameObject by class name.
 */
using UnityEngine;


public class XDataGemAcquireStatckWrapper : MonoBehaviour
{
    public GameObject SynthesisButton;
    public GameObject InlayButton;
    public GameObject GoBackButton;

    public XDataGemItemFrame gemItemFrame;

    public UIScrollView ScrollView;
    public UIGrid Grid;
    public GameObject ItemObj;
    public UILabel CenterShowTextLable;
    public UILabel GoldCost;
    public GameObject NomarSynText;


    public GameObject StackParent;
    public GameObject StackItem;

    public GameObject GemSynPanel;
    public GameObject InstancePanel;
    public GameObject GemSynItem;

    public GameObject GemsCenter;

    public UILabel focusGameLabel;



    /// <summary>
    /// As a public bool, this is serialized; the false initializer is used only when no value is
    /// saved with the component.
    /// </summary>
    public bool canSyn = false;

	// Use this for initialization
    void Awake()
    {
        string frameName = GetType().Name;
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(frameName, gameObject);
    }

	void Start () 
    {
	
	}
}
