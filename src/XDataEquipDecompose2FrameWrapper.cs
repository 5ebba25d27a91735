using UnityEngine;

/// <summary>
/// Holds one equipment's icon, background, frame, decoration sprite and name, arrays of slot
/// buttons and decompose items, a select button, a cost label and a particle effect. Awake binds
/// the GameObject by class name.
/// </summary>
public class XDataEquipDecompose2FrameWrapper : MonoBehaviour 
{
    public XDataItemIcon EquipIcon;
    public XDataItemBackground EquipBg;
    public XDataItemFrame EquipFrame;
    public UISprite EquipDecoSprite;
    /// <summary>
    /// Unity fills these serialized arrays; their lengths are whatever was saved with the
    /// component.
    /// </summary>
    public UIButton[] EquipSlotButtons;
    public XDataEquipDecomposeItem[] EquipDecomposeItems;

    public GameObject SelectBtnObj;
    public UILabel CostLabel;
    public UILabel EquipNameLabel;
    public ParticleSystem DecomposeEffect;
	
    void Awake()
    {
        string frameName = GetType().Name;
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(frameName, gameObject);
    }

	void Start () 
    {
	}
}
