/*
 * Holds the frame, background, icon, count and name widgets of one reward entry, plus side-marker
 * objects and special board and icon sprites. Awake registers the GameObject with
 * CodeUpdateManager by runtime class name.
 */
using UnityEngine;

public class XDataPlayerUpgradeRewardItem : MonoBehaviour
{
    public UISprite SpriteIconFrame;
    public UISprite SpriteIconFrameBg;
    public UISprite SpriteIcon;
    public UILabel LabelItemNum;
    public UILabel LabelItemName;
    public UnityEngine.GameObject ArtSide;
    public UnityEngine.GameObject ArtFrg;
    public UISprite GlyphSpeBoard;
    public UISprite GlyphSpeIcon;

    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(base.GetType().Name, base.gameObject);
    }

    private void Start()
    {
    }
}
