/*
 * Holds the widgets of an info panel: title, wearer, effect arrays, passive and info labels, an
 * icon view, a level label, middle and right buttons with their labels, a count block, an
 * attribute block and a grid with an effect item template. All come from the inspector; Awake
 * binds with CodeUpdateManager.
 */
using UnityEngine;

public class XDataArtifactInfoFrameWrapper : MonoBehaviour
{
    public UILabel TitleLabel;
    public UILabel WearerLabel;
    /// <summary>
    /// Inspector-sized arrays; nothing here makes their lengths match.
    /// </summary>
    public UILabel[] EffectLabels;
    public UISprite[] EffectIcons;
    public UILabel PassiveDescLabel;
    public UILabel InfoLabel;
    
    public XDataRichIconView IconView;

    public UILabel LevelLabel;

    /// <summary>
    /// The button objects and their label fields are separate, so text and visibility are set
    /// independently.
    /// </summary>
    public GameObject LeftRightButtonObjs;
    public UIButton MiddleButton;
    public UIButton RightButton;
    public UILabel MiddleButtonLabel;
    public UILabel RightButtonLabel;

    public GameObject CountObj;
    public UILabel Count;

    public GameObject AttriObj;

    public UIGrid ComposeGrid;
    /// <summary>
    /// Template item kept beside ComposeGrid; this class creates no copies.
    /// </summary>
    public XDataArtifactComposeEffectItem EffectItem;

    void Awake()
    {
        CodeUpdateManager.Instance.bind(this.GetType().Name, this.gameObject);
    }
	// Use this for initialization
	void Start () {
	
	}
}
