/*
 * Holds the decoration building info frame's title and description labels, attribute item, gold
 * and soldier rows, icon grid, name and level labels, icons, grid and a selected-building field.
 * Awake registers the GameObject with the CodeUpdateManager singleton.
 */
using UnityEngine;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic;

public class XDataDecoBuildingInfoFrameWrapper : MonoBehaviour
{
    public UILabel TitleLabel;
    public UILabel DescriptionLabel;
    /// <summary>
    /// Item is typed XDataDecoAttrItem, so the Inspector accepts only an object carrying that
    /// component.
    /// </summary>
    public XDataDecoAttrItem Item;
    public GameObject Idle;
    public GameObject GoldItem;
    public UILabel GoldSpeed;
    public UILabel GoldTime;
    public GameObject SoldierItem;
    public UILabel SSpace;
    public GameObject IconGrid;
    public GameObject IconItem;
    public GameObject SoldierUpgradeItem;
    public UILabel Name;
    public UILabel Level;
    public UILabel NextLevel;
    public UISprite Icon;
    public UISprite BuildingIcon;
    public UIGrid Grid;
    /// <summary>
    /// SelBuilding is typed XDataLogicObj. Whether Unity serializes it depends on that type, which
    /// is not shown, so its starting value cannot be relied on from here.
    /// </summary>
    public XDataLogicObj SelBuilding;
    #region MonoBehaviour
    void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
    }

    void Start()
    {
    }
    #endregion
}
