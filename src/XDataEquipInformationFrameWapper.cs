/*
 * Holds references for an equipment information panel. These cover the icon sprites, name, level,
 * user, description and attribute labels, the star display and the gem slots, icons, attributes
 * and unload labels. It also holds change, unload, strength, upgrade and inlay buttons, the
 * attribute and hero-type grids with their templates, effects, attribute tweens, left/right
 * navigation buttons and a one-key inlay button. Awake binds the GameObject to CodeUpdateManager
 * under its class name.
 */
using UnityEngine;

public class XDataEquipInformationFrameWapper : MonoBehaviour 
{
    public UISprite Icon;
    public UISprite IconBackGound;
    public UISprite IconBackGoundTex;
    public UISprite IconDecoration;
    public UILabel Desc;
    public UILabel EquipName;
    public UILabel Level;
    public UILabel User;
    /// <summary>
    /// Atts and AttObject are separate serialized arrays, so Unity does not keep their lengths
    /// equal.
    /// </summary>
    public UILabel[] Atts;
    public GameObject[] AttObject;
    public GameObject Star;
    public GameObject StarParent;

    /// <summary>
    /// The four gem arrays are serialized independently; code that indexes them together depends on
    /// their lengths matching.
    /// </summary>
    public GameObject[] GemSlots;
    public GameObject[] GemIcons;
    public UILabel[] GemAtts;
    public UILabel[] GemUnloadLabel;
    public GameObject ChangeButton;
    public GameObject UnloadButton;
    public GameObject StrengthButton;
    public GameObject UpgradeButton;
    public GameObject InlayButton;
    /// <summary>
    /// StrengthButton2 and InlayButton2 are separate references from StrengthButton and InlayButton
    /// above.
    /// </summary>
    public GameObject StrengthButton2;
    public GameObject InlayButton2;

    public UILabel superValue;
    public GameObject effect;

    public Transform GemParent;
    public GameObject GemItem;
    public UIGrid AttGrid;
    public GameObject AttItem;
    public UIGrid HeroTypeGrid;
    public GameObject HeroTypeItem;
    public GameObject EquipUpgradeShowMark;
    public GameObject HeroWearBackGround;
    public UILabel Gold;

    public GameObject effectStrength;

    /// <summary>
    /// Unity fills this serialized array of TweenPosition components; it may be empty if none were
    /// assigned.
    /// </summary>
    public TweenPosition[] WeaponAttTweens;

    public GameObject leftEquipButton;
    public GameObject rightEquipButton;

    public GameObject OneKeyInlayButton;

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
