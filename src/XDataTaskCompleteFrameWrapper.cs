/*
 * Holds a description object, seven reward slots of sprites and labels, four atlases and arrays of
 * item frames and backgrounds, and binds with CodeUpdateManager on Awake.
 */
using UnityEngine;

public class XDataTaskCompleteFrameWrapper : MonoBehaviour
{
    public GameObject Desc;

    public UISprite RewardIcon1;
    public UILabel Reward1;

    public UISprite RewardIcon2;
    public UILabel Reward2;

    /// <summary>
    /// Slots 3 to 7 add Back and IconSoul sprites that slots 1 and 2 lack.
    /// </summary>
    public UISprite RewardIcon3;
    public UILabel Reward3;
    public UISprite Back3;
    public UISprite IconSoul3;

    public UISprite RewardIcon4;
    public UILabel Reward4;
    public UISprite Back4;
    public UISprite IconSoul4;

    public UISprite RewardIcon5;
    public UILabel Reward5;
    public UISprite Back5;
    public UISprite IconSoul5;

    public UISprite RewardIcon6;
    public UILabel Reward6;
    public UISprite Back6;
    public UISprite IconSoul6;

    public UISprite RewardIcon7;
    public UILabel Reward7;
    public UISprite Back7;
    public UISprite IconSoul7;

    public UIAtlas ArtifactAtlas;
    public UIAtlas EquipAtlas;
    public UIAtlas CommonAtlas;
    public UIAtlas HeadAtlas;

    /// <summary>
    /// Array lengths are set in the Inspector; nothing here ties them to the seven slots.
    /// </summary>
    public XDataItemFrame[] ItemFrames;
    public XDataItemBackground[] ItemBackgrounds;

    // Use this for initialization
    void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
    }
    void Start()
    {

    }
}
