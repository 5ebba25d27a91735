/*
 * Holds the display references for an item interaction frame: name, description and count labels,
 * icon and frame sprites, a skill atlas, fragment and outline objects, and a close button. Awake
 * passes the type name and GameObject to CodeUpdateManager.
 */
using UnityEngine;

public class XDataItemInteractionUIWrapper : MonoBehaviour
{
	////程序部分
	public UILabel LabelName;
	public UILabel LabelDescription;
	public UILabel LabelNum;
	public UISprite SpriteIcon;
    public UISprite SpriteIconFrame;
    public UISprite SpriteIconFrameBg;
    /// <summary>
    /// SkillAtlas is an atlas asset reference rather than a scene widget.
    /// </summary>
    public UIAtlas SkillAtlas;
    public GameObject ArtifactOutLine;
    public GameObject ArtifactFragment;
    public GameObject SoulFragment;
    public GameObject UIButtonClose;
    public UISprite IconDecoration;
    public UISprite HeroStar;
    public UISprite GlyphSpeBoard;
    public UISprite GlyphSpeIcon;

    void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
	}


	// Use this for initialization
	void Start ()
	{
	}
}
