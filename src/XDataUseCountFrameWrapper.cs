/*
 * Holds labels, sprites, a camera object and single and multi add and delete buttons, and binds
 * with CodeUpdateManager on Awake.
 */
using UnityEngine;

public class XDataUseCountFrameWrapper : MonoBehaviour
{
    public UILabel LabelBuyLimitInfo ;
    public UILabel LabelBuyLimitInfo2 ;
    public UILabel LabelTotalCost ;
    public UILabel LabelAddPriceDescription;
    public UILabel LabelTitleBar ;
    public UILabel LabelItemName ;
    public UISprite SpriteIcon ;
    public UISprite SpriteIconFrame ;
    public UISprite SpriteIconFrameBg ;
    public UISprite SpriteMojoOrGold ;
    public GameObject CameraObject ;
    public UILabel LabelNumAdd;
    public UILabel LabelNumDel;
    public UILabel LabelNum;
    public GameObject GOConfirmButton ;
    /// <summary>
    /// Single and multi variants of the add and delete buttons are separate objects, each assigned
    /// in the Inspector.
    /// </summary>
    public GameObject GOAddButtonSingle ;
    public GameObject GODelButtonSingle ;
    public GameObject GOAddButtonMulti ;
    public GameObject GODelButtonMulti ;

    public UILabel SellPrice;
    public UILabel BtnText;
    public UILabel TitleText;

    // Use this for initialization
    void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
    }
    void Start()
    {

    }
}
