/*
 * Collects the widgets of the building upgrade frame as public Inspector fields. These cover the
 * cost icon, gold and time rows, current and next gold and population values, the new-soldier
 * unlock widgets, and separate groups for barracks, goldmine, house and training institute. The
 * class computes nothing. In Awake it passes its class name and GameObject to the
 * CodeUpdateManager singleton, and Start is empty.
 */
using UnityEngine;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.LogicObjs;

public class XDataBuildingUpgradeFrameWrapper : MonoBehaviour
{
    #region Components
    /// <summary>
    /// The four per-building-type group objects sit side by side, and nothing in this class decides
    /// which of them is active.
    /// </summary>
    public GameObject BarracksGroup;
    public UISprite CostResIcon;
    public GameObject CostGold;
    public GameObject CostTime;
    public UILabel GoldCur;
    public UILabel GoldCurValue;
    public UISprite GoldIcon;
    public UILabel GoldNext;
    public UILabel GoldNextValue;
    public UILabel GoldTitle;
    public UILabel GoldTitleStore;
    public GameObject GoldmineGroup;
    public GameObject Grid;
    public GameObject HouseGroup;
    public UILabel Name;
    public GameObject NewIcon;
    public GameObject NewSoldier;
    public UILabel NewSoldierName;
    public UILabel PopulationCurValue;
    public UISprite PopulationIcon;
    public UILabel PopulationNextValue;
    public UILabel PopulationTitle;
    public GameObject SoldierRoot;
    public UILabel SoldierSpace;
    public UILabel SoldierSpace2;
    public UILabel Title;
    public GameObject TrainingInstituteGroup;
    public GameObject UpgradeBtn;
    public GameObject UpgradeItem;
    public UILabel UpgradeLabel;
    public GameObject textureUI;
    #endregion

    #region MonoBehaviour
    /// <summary>
    /// The binding key comes from GetType().Name, so renaming the class changes the name it
    /// registers under.
    /// </summary>
    void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
    }

    void Start()
    {
    }
    #endregion
}
