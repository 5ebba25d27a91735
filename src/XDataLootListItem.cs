/*
 * Holds level, name, probability and sweep labels, five numbered slots of frame, icon, decoration
 * and star sprites, and two group objects. Awake registers the GameObject with CodeUpdateManager
 * by runtime class name.
 */
using UnityEngine;

public class XDataLootListItem : MonoBehaviour
{
    /// <summary>
    /// HideInInspector hides the field in the inspector while Unity still serializes it, so its
    /// value must come from code or from earlier serialized data.
    /// </summary>
    [HideInInspector]
    public GameObject BtnLoot;
    public UILabel LabelLv;
    public UILabel LabelName;
    public UILabel LabelProbablity;
    public UILabel SweepLabel;
    /// <summary>
    /// Each visual layer uses five numbered fields rather than an array, so code filling slot n
    /// must name each field, and a sixth slot needs a new field in every group.
    /// </summary>
    public UISprite SpriteFrame1;
    public UISprite SpriteFrame2;
    public UISprite SpriteFrame3;
    public UISprite SpriteFrame4;
    public UISprite SpriteFrame5;
    public UISprite SpriteFrameTex1;
    public UISprite SpriteFrameTex2;
    public UISprite SpriteFrameTex3;
    public UISprite SpriteFrameTex4;
    public UISprite SpriteFrameTex5;
    public UISprite SpriteIcon1;
    public UISprite SpriteIcon2;
    public UISprite SpriteIcon3;
    public UISprite SpriteIcon4;
    public UISprite SpriteIcon5;
    public UISprite DecorationIcon1;
    public UISprite DecorationIcon2;
    public UISprite DecorationIcon3;
    public UISprite DecorationIcon4;
    public UISprite DecorationIcon5;
    public UISprite StarSpriteIcon1;
    public UISprite StarSpriteIcon2;
    public UISprite StarSpriteIcon3;
    public UISprite StarSpriteIcon4;
    public UISprite StarSpriteIcon5;
    public GameObject SweepGroup;
    public GameObject NonSweepGroup;

    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(base.GetType().Name, base.gameObject);
    }

    private void Start()
    {
    }

    public void OnLootButton()
    {
    }

    public void OnSweepButton()
    {
    }
}
