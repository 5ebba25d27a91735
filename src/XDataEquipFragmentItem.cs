/*
 * Equipment fragment entry with icon and frame sprites, a bar, and number, description, name and
 * level labels. It also holds star objects, two click targets and a gem fragment view, and binds
 * with CodeUpdateManager on wake.
 */
using LittleEmpire2.GameLogic;
using UnityEngine;

public class XDataEquipFragmentItem : MonoBehaviour
{
    public UISprite SpriteIcon;
    public UISprite SpriteIconFrame;
    public UISprite SpriteIconFrameBg;
    public UISprite SpriteBar;
    public UILabel LabelNumber;
    public UILabel LabelDescription;
    public UILabel LabelName;
    public UILabel level;
    public GameObject Star;
    public GameObject StarParent;
    public GameObject GOClickBar;
    public GameObject GOClickPlus;

    public view.PBViewGemFragment PbGemFragment;

    // Use this for initialization
    void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, gameObject);
    }

	void Start()
    {

	}
}
