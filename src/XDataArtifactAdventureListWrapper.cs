/*
 * Holds the widgets of an item detail list: icon, frame and background parts, name, count and
 * description labels, a scroll view with its grid and row template, buttons and an outline. All
 * are assigned in the inspector; Awake hands the type name and object to CodeUpdateManager.
 */
using UnityEngine;

public class XDataArtifactAdventureListWrapper : MonoBehaviour
{
    /// <summary>
    /// Icon, frame and background are three separate components, so a full item image needs all
    /// three set.
    /// </summary>
    public XDataItemIcon ArtifactIcon;
    public XDataItemFrame ArtifactFrame;
    public XDataItemBackground ArtifactBackground;
    //名称
    public UILabel ItemNameLabel;
    public UILabel CountLabel;
    //label
    public UILabel DropTitleLabel;
    public UILabel ItemDescriptionLabel;
    /// <summary>
    /// ScrollView and Grid are kept apart; repositioning one does not move the other.
    /// </summary>
    public UIScrollView ScrollView; 
    public UIGrid Grid;

    public GameObject ItemObj; 

    public UIButton OpenComposeButton;
    
    public GameObject ArtifactOutLine;

    public UILabel CenterShowTextLable;

    public GameObject GoToLootButton;
    
    public GameObject SoulIconItem;

    void Awake()
    {
        // Binding happens once per instance, in Awake.
        CodeUpdateManager.Instance.bind(this.GetType().Name, this.gameObject);
    }

    // Use this for initialization
	void Start ()
    {
	}
}
