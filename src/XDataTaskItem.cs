/*
 * Holds references for a task list cell: a name object, a description, icons, item frame and
 * background arrays, numbered reward sprite and label sets, and four atlases. Awake registers the
 * GameObject with the CodeUpdateManager singleton.
 */
using System;
using UnityEngine;

public class XDataTaskItem : MonoBehaviour
{
    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
    }

    private void Start()
    {
    }

    public UnityEngine.GameObject nameLabel;
    public UILabel Desc;
    public UISprite Icon;
    public XDataItemBackground MainItemBackground;
    public XDataItemFrame MainItemFrame;
    public UnityEngine.GameObject BtnLink;
    public XDataItemFrame[] ItemFrames;
    public XDataItemBackground[] ItemBackgrounds;
    public UILabel Progress;
    /// <summary>
    /// Slots 1 and 2 have only an icon and a label, while slots 3 to 7 also have a Back and an
    /// IconSoul sprite. Code that loops over the slots cannot treat all seven alike.
    /// </summary>
    public UISprite RewardIcon1;
    public UILabel Reward1;
    public UISprite RewardIcon2;
    public UILabel Reward2;
    public UISprite Back3;
    public UISprite RewardIcon3;
    public UILabel Reward3;
    public UISprite IconSoul3;
    public UISprite Back4;
    public UISprite RewardIcon4;
    public UILabel Reward4;
    public UISprite IconSoul4;
    public UISprite Back5;
    public UISprite RewardIcon5;
    public UILabel Reward5;
    public UISprite IconSoul5;
    public UISprite Back6;
    public UISprite RewardIcon6;
    public UILabel Reward6;
    public UISprite IconSoul6;
    public UISprite Back7;
    public UISprite RewardIcon7;
    public UILabel Reward7;
    public UISprite IconSoul7;
    public UnityEngine.GameObject Complete;
    public UnityEngine.GameObject LinkEffect;
    public UISprite Back;
    public UIAtlas ArtifactAtlas;
    public UIAtlas EquipAtlas;
    public UIAtlas CommonAtlas;
    public UIAtlas HeadAtlas;
}
