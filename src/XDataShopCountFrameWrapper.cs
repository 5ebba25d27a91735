/*
 * Collects Inspector-set labels, sprites, a camera object, single and multi add and delete buttons
 * and a confirm button for a purchase count view, and registers its GameObject with the
 * CodeUpdateManager singleton on Awake.
 */
using LittleEmpire2.GameLogic.Data;
using UnityEngine;

public class XDataShopCountFrameWrapper : MonoBehaviour
{
    public UILabel LabelBuyLimitInfo;
    public UILabel LabelTitleBar;
    public UILabel LabelItemName;
    public UILabel LabelNumAdd;
    public UILabel LabelNumDel;
    public UILabel LabelNum;
    public UILabel LabelTotalCost;
    public UILabel LabelAddPriceDescription;
    public UISprite SpriteIcon;
    public UISprite SpriteIconFrame;
    public UISprite SpriteIconFrameBg;
    public UISprite SpriteMojoOrGold;

    public GameObject CameraObject;


    public GameObject GOConfirmButton;
    public GameObject GOAddButtonSingle;
    public GameObject GODelButtonSingle;
    public GameObject GOAddButtonMulti;
    public GameObject GODelButtonMulti;

    void Awake()
    {
        // Awake runs once per instance, before Start.
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
    }
    // Use this for initialization
    void Start()
    {
    
    }
}
