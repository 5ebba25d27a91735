/*
 * Fills the building upgrade panel for one building type and level, read from config tables
 * through App.Game.ConfigureMgr. BuildingUpgradeFrameInit is the entry point: it destroys any
 * previous soldier preview, stores the data for the helper methods, fills title, cost and time,
 * shows one of four detail groups by building type and finally gates the upgrade button on the
 * player's level. For barracks types with a newly unlocked soldier, three assets load
 * asynchronously; each callback sets a flag and calls ResReadyNotify, which builds the preview
 * model only once mesh, texture and animation are all present.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2;
using LittleEmpire2.Base.ResMgr;
using LittleEmpire2.Base;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.Base.Util;
using config;

/// <summary>
/// One unlocked entry in the training list: Type holds the production id and Level its production
/// level. With no Equals override, it works as a dictionary key by reference.
/// </summary>
public class UpgardeInfo
{
    public int Level;
    public int Type;
}

public class BuildingUpgradeFrameWrapper : MonoBehaviour {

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

    /// <summary>
    /// Warrior id of the soldier being previewed, or -1 when the next level unlocks none;
    /// ResReadyNotify reads it for the model's size and facing.
    /// </summary>
    private int NewSoldierId;
    /// <summary>
    /// This and the other two Loaded flags must all be true before the preview model is built.
    /// </summary>
    private bool aniLoaded;
    private UnityEngine.Object aniObj;
    private BuildingUpgradeInfoData UpgradeData;
    private GameObject go;
    private bool meshLoaded;
    private UnityEngine.Object meshObj;
    private bool texLoaded;
    private UnityEngine.Object textureObj;
    /// <summary>
    /// Per-renderer material copy made by reading rd.material; OnDestroy destroys it because it is
    /// not freed with the model.
    /// </summary>
    private UnityEngine.Material material;

	public Dictionary<UpgardeInfo, GameObject> Objs = new Dictionary<UpgardeInfo, GameObject>();

    private void OnDestroy()
    {
        if (material != null)
        {
            UnityEngine.Object.Destroy(material);
            material = null;
        }
    }

    private void UnlockUpgradeListClear()
    {
        if (Objs.Count == 0)
            return;

        foreach (GameObject Obj in Objs.Values)
        {
            UnityEngine.Object.Destroy(Obj);
        }

        Objs.Clear();
    }

    private void AddUpgradeItem(UpgardeInfo Info)
    {
        // SendMessage calls InitUnLockUpgradeItem by name on the clone's components; with the
        // default options Unity logs an error if none has it.
        GameObject ObjIcon = GameObject.Instantiate(UpgradeItem);
        ObjIcon.SetActive(true);
        ObjIcon.transform.parent = Grid.transform;
        ObjIcon.transform.localPosition = new Vector3(0, 0, 0);
        ObjIcon.transform.localScale = new Vector3(1, 1, 1);
        ObjIcon.SendMessage("InitUnLockUpgradeItem", Info);

        Objs.Add(Info, ObjIcon);
    }

    public void BuildingUpgradeFrameInit(BuildingUpgradeInfoData Data)
    {
        // Removes the previous soldier preview before the panel is refilled for new data.
        DestroyModel();

        UpgradeData = Data;

        string TitleText = MultilanguageMgr.GetMutiText("text_290");
        // Config lookups use CurLevel + 1 while the title shows CurLevel + 2; for CurLevel 3 the
        // level-4 config is read and "5" is displayed.
        TitleText = TitleText.Replace("{0}", (Data.CurLevel + 2).ToString());
        Title.text =  TitleText;

        PBBuildingUpgradeConf BuildingConf = App.Game.ConfigureMgr.GetBuildingUpgradeConf(Data.Type, Data.CurLevel + 1);
        PBBuildingConf BuildingConfBase = App.Game.ConfigureMgr.GetBuildingConf(Data.Type);

        Name.text = MultilanguageMgr.GetMutiText(BuildingConfBase.nameId);      

        UILabel Label = CostGold.GetComponent<UILabel>();
        // Provisional cost text; it is replaced by config.count below whenever a reward config
        // exists.
        Label.text = App.Game.ConfigureMgr.GetCostGold(BuildingConf).ToString();

        DataSysUser user = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
        PBConfReward config = App.Game.ConfigureMgr.GetReward(BuildingConf);
        DataSysItem item = (DataSysItem)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ITEM);

        // With no reward config, the label keeps the GetCostGold text and whatever color it had
        // before.
        if (config != null)
        {
            if (config.type == (int)GlobalType.Gold)
            {
                CostResIcon.spriteName = "icon_gold";

                // The cost turns the warning color when the player holds less than needed, and
                // white otherwise.
                if (user.ViewUser.gold < config.count)
                {
                    Label.color = new Color(1.0f, 0.2509804f, 0f);
                }
                else
                {
                    Label.color = Color.white;
                }
            }
            else if (config.type == (int)GlobalType.Mojo)
            {
                CostResIcon.spriteName = "icon_mojo";
                if (user.ViewUser.mojo < config.count)
                {
                    Label.color = new Color(1.0f, 0.2509804f, 0f);
                }
                else
                {
                    Label.color = Color.white;
                }
            }
            else
            {
                // Any type other than gold or mojo is treated as an item id, checked against the
                // inventory count and shown with that item's icon.
                PBItemConf itemConf = App.Game.ConfigureMgr.GetItemConf(config.type);
                CostResIcon.spriteName = itemConf.icon;

                if (item.GetItemCount(config.type) < config.count)
                {
                    Label.color = new Color(1.0f, 0.2509804f, 0f);
                }
                else
                {
                    Label.color = Color.white;
                }
            }
            Label.text = config.count.ToString();
        }

        Label = CostTime.GetComponent<UILabel>();
        Label.text = SysUtil.SecToStr(BuildingConf.useTime);

        // NewIcon shows when the next level's icon differs from the current one.
        if (IsNewIcon())
        {
            NewIcon.SetActive(true);
            BuildingConf = App.Game.ConfigureMgr.GetBuildingUpgradeConf(Data.Type, Data.CurLevel + 1);
        }
        else
        {
            NewIcon.SetActive(false);
        }

        UISprite sprite = textureUI.GetComponent<UISprite>();
        // The preview sprite always uses the next level's icon.
        sprite.spriteName = BuildingConf.icon;

        // A type matching none of these branches leaves the four groups as they were from the last
        // call.
        if (Data.Type == (int)GlobalType.Barracks || Data.Type == (int)GlobalType.ElfTreeHouse)
        {
            InitBarracksGroup();
        }
        else if (Data.Type == (int)GlobalType.TrainingInstitute || Data.Type == (int)GlobalType.Knowledgetrees)
        {
            InitTrainingInstituteGroup();
        }
        else if (Data.Type == (int)GlobalType.Goldmine)
        {
            InitGoldmineGroup();
        }
        else if (Data.Type == (int)GlobalType.Warehouse || Data.Type == (int)GlobalType.Residence 
            || (GlobalTypeExtension.IsDecoBuilding((GlobalType)Data.Type)))
        {
            InitHouseGroup();
        }

        DataSysUser UserData = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
        PBBuildingUpgradeConf UpgradeBuildingConf = App.Game.ConfigureMgr.GetBuildingUpgradeConf(Data.Type, Data.CurLevel + 1);
        // The message shows userLevel + 1, so a required value of 9 is displayed as 10.
        if (UserData.ViewUser.level < UpgradeBuildingConf.userLevel)
        {
            string str = MultilanguageMgr.GetMutiText("text_192");
            str = str.Replace("{0}", (UpgradeBuildingConf.userLevel + 1).ToString());
            UpgradeLabel.gameObject.SetActive(true);
            UpgradeLabel.text = str;
            UpgradeBtn.SetActive(false);
        }
        else
        {
            UpgradeLabel.gameObject.SetActive(false);
            UpgradeBtn.SetActive(true);
        }
    }

    //销毁模型
    private void DestroyModel()
    {
        // The asset fields and flags are reset only when a model exists.
        if (go != null)
        {
            UnityEngine.Object.Destroy(go);
            go = null;
            meshObj = null;
            textureObj = null;
            aniObj = null;
            meshLoaded = false;
            texLoaded = false;
            aniLoaded = false;
        }
    }

    /// <summary>
    /// Compares the icon names of the current-level and next-level configs; String.Equals also
    /// treats two null names as equal, giving false.
    /// </summary>
    private bool IsNewIcon()
    {
        bool ret = false;
        PBBuildingUpgradeConf BuildingConf = App.Game.ConfigureMgr.GetBuildingUpgradeConf(UpgradeData.Type, UpgradeData.CurLevel);
        string String1 = BuildingConf.icon;
        BuildingConf = App.Game.ConfigureMgr.GetBuildingUpgradeConf(UpgradeData.Type, UpgradeData.CurLevel + 1);
        string String2 = BuildingConf.icon;
        ret = String.Equals(String1, String2);
        return !ret;
    }

    private void InitBarracksGroup()
    {
        BarracksGroup.SetActive(true);
        TrainingInstituteGroup.SetActive(false);
        GoldmineGroup.SetActive(false);
        HouseGroup.SetActive(false);

        // Current and next upgrade configs feed the before/after soldier capacity labels.
        PBBuildingUpgradeConf BuildingConf = App.Game.ConfigureMgr.GetBuildingUpgradeConf(UpgradeData.Type, UpgradeData.CurLevel);
        PBBuildingUpgradeConf BuildingConf1 = App.Game.ConfigureMgr.GetBuildingUpgradeConf(UpgradeData.Type, UpgradeData.CurLevel + 1);

        SoldierSpace.text = BuildingConf.produceSoldierCount.ToString();
        SoldierSpace2.text = BuildingConf1.produceSoldierCount.ToString();

        // The preview loads only if the next building level unlocks a warrior.
        NewSoldierId = GetNewSoldier();
        if (NewSoldierId != -1)
        {
            NewSoldier.SetActive(true);

            PBWarriorItemConf conf = App.Game.ConfigureMgr.GetWarriorConf(NewSoldierId);

            string str = MultilanguageMgr.GetMutiText("text_603");
            str = str.Replace("{0}", MultilanguageMgr.GetMutiText(conf.nameId));
            NewSoldierName.text = str;

			// The mesh, texture and animation requests can finish in any order; each callback
			// checks all three flags.
			App.ResourceMgr.GetAsset(conf.model + ".prefab", conf.model + ".prefab", new ResListener(OnLoadMeshPrefab, string.Empty), false, 0, 0);

            // Takes the first 13 characters of the texture name as the bundle name; a shorter name
            // makes Substring throw.
            String TexPath = conf.texture.Substring(0, 13);
			App.ResourceMgr.GetAsset(conf.texture + ".png", TexPath + "_tex", new ResListener(OnLoadTexture, string.Empty), false, 0, 0);

            // 动作加载
            String AnimationPath = conf.model.Substring(0, conf.model.LastIndexOf("_"));
			// AnimationPath is the model name up to its last underscore, so model "a_b_c" loads
			// "a_b_ani.prefab"; a name without an underscore makes Substring throw.
			App.ResourceMgr.GetAsset(AnimationPath + "_ani.prefab", AnimationPath + "_ani.prefab", new ResListener(OnLoadAniPrefab, string.Empty), false, 0, 0);
        }   
        else
        {
            NewSoldier.SetActive(false);
        }
    }

    private void InitTrainingInstituteGroup()
    {
        BarracksGroup.SetActive(false);
        TrainingInstituteGroup.SetActive(true);
        GoldmineGroup.SetActive(false);
        HouseGroup.SetActive(false);
        ShowUnLockSoldierGrade();
    }

    /// <summary>
    /// Returns the productionId of the first production entry whose buildingLevel equals CurLevel +
    /// 1, or -1 when none matches.
    /// </summary>
    private int GetNewSoldier()
    {
        int Ret = -1;
        PBBuildingConf conf = App.Game.ConfigureMgr.GetBuildingConf(UpgradeData.Type);
        DataSysWarrior sys = (DataSysWarrior)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR);

        foreach (PBBuildingProductionConf i in conf.productionConf)
        {
            if (i.buildingLevel == UpgradeData.CurLevel + 1)
            {
                Ret = i.productionId;
                break;
            }
        }

        return Ret;
    }

    /// <summary>
    /// Rebuilds the unlock list: old entries are destroyed, then one item is added per production
    /// entry unlocked at the next level, followed by an immediate grid reposition and scroll reset.
    /// </summary>
    private void ShowUnLockSoldierGrade()
    {
        UnlockUpgradeListClear();
        DataSysWarrior sys = (DataSysWarrior)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR);
        PBBuildingConf conf = App.Game.ConfigureMgr.GetBuildingConf(UpgradeData.Type);
        // Sorts ascending by productionLevel in place, so the list on the returned config object
        // keeps this new order.
        conf.productionConf.Sort((PBBuildingProductionConf a, PBBuildingProductionConf b) => a.productionLevel - b.productionLevel);

        foreach (PBBuildingProductionConf i in conf.productionConf)
        {
            if (i.buildingLevel == UpgradeData.CurLevel + 1)
            {
                UpgardeInfo I = new UpgardeInfo();
                I.Type = i.productionId;
                I.Level = i.productionLevel;
                AddUpgradeItem(I);
            }
        }

        UIGrid uiGrid = Grid.GetComponent<UIGrid>();
        uiGrid.repositionNow = true;

        UIScrollView uiScrollView = (Grid.transform.parent.gameObject).GetComponent<UIScrollView>();
        uiScrollView.ResetPosition();
    }

    private void InitHouseGroup()
    {
        BarracksGroup.SetActive(false);
        TrainingInstituteGroup.SetActive(false);
        GoldmineGroup.SetActive(false);
        HouseGroup.SetActive(true);

        // Warehouse, residence and deco types each fill different labels; the indexed config
        // arrays must have entries at CurLevel and CurLevel + 1.
        if (UpgradeData.Type == (int)GlobalType.Warehouse)
        {
            GoldIcon.spriteName = "icon_gold";
            GoldTitle.text = MultilanguageMgr.GetMutiText("text_605");

            PBBuildingConf BuildingConf = App.Game.ConfigureMgr.GetBuildingConf(UpgradeData.Type);
            GoldCurValue.text = "no config";
            GoldNextValue.text = "no config + 1";
        }
        else if (UpgradeData.Type == (int)GlobalType.Residence)
        {
            GoldIcon.spriteName = "icon_population";
            GoldTitle.text = MultilanguageMgr.GetMutiText("text_604");

            PBBuildingConf BuildingConf = App.Game.ConfigureMgr.GetBuildingConf(UpgradeData.Type);
            // Residence population is looked up by level index in poplationConf for the current
            // and next level.
            PopulationCurValue.text = BuildingConf.poplationConf[UpgradeData.CurLevel].popCount.ToString();
            PopulationNextValue.text = BuildingConf.poplationConf[UpgradeData.CurLevel + 1].popCount.ToString();
        }
        else if ((GlobalTypeExtension.IsDecoBuilding((GlobalType)UpgradeData.Type)))
        {
            PBBuildingConf BuildingConf = App.Game.ConfigureMgr.GetBuildingConf(UpgradeData.Type);
            GoldIcon.spriteName = "";
            // Only the first ability of a deco building is shown, named through its attribute
            // config.
            String AttribId = BuildingConf.decoDisplayConf[UpgradeData.CurLevel].abilities[0];
            GoldTitle.text = MultilanguageMgr.GetMutiText(App.Game.ConfigureMgr.GetAttributeConf(AttribId).nameId);

            // The current value comes from decoBattleConfs and the next value from
            // decoDisplayConf, both at their first ability slot.
            float DecoValue = BuildingConf.decoBattleConfs[UpgradeData.CurLevel].abilityValues[0];
            PopulationCurValue.text = "+" + DecoValue.ToString();

            float DecoValueNext = BuildingConf.decoDisplayConf[UpgradeData.CurLevel + 1].abilityValues[0];
            PopulationNextValue.text = "+" + DecoValueNext.ToString();
        }
    }

    private void InitGoldmineGroup()
    {
        BarracksGroup.SetActive(false);
        TrainingInstituteGroup.SetActive(false);
        GoldmineGroup.SetActive(true);
        HouseGroup.SetActive(false);

        if (UpgradeData.Type == (int)GlobalType.Goldmine)
        {
            GoldIcon.spriteName = "icon_gold";
            GoldTitle.text = MultilanguageMgr.GetMutiText("text_600");
            GoldTitleStore.text = MultilanguageMgr.GetMutiText("text_650");

            PBBuildingConf BuildingConf = App.Game.ConfigureMgr.GetBuildingConf(UpgradeData.Type);
            // Hourly production and storage are looked up by level alone; the per-hour label
            // appends the text_265 suffix.
            GoldCurValue.text = App.Game.ConfigureMgr.GetProductionPerHour(UpgradeData.CurLevel).ToString() + "/" + MultilanguageMgr.GetMutiText("text_265");
            GoldNextValue.text = App.Game.ConfigureMgr.GetProductionPerHour(UpgradeData.CurLevel + 1).ToString() + "/" + MultilanguageMgr.GetMutiText("text_265");
            GoldCur.text = App.Game.ConfigureMgr.GetStorage(UpgradeData.CurLevel).ToString();
            GoldNext.text = App.Game.ConfigureMgr.GetStorage(UpgradeData.CurLevel + 1).ToString();
        }
    }

    private void OnLoadMeshPrefab(UnityEngine.Object Obj, string param)
    {
        // A null load result is ignored, so its flag stays false and the preview is not built for
        // that request.
        if (null == Obj)
            return;

        meshObj = Obj;
        meshLoaded = true;

        Logger.Log(" *********************** OnLoadMeshPrefab *********************** ");

        ResReadyNotify();
    }

    private void OnLoadAniPrefab(UnityEngine.Object Obj, string param)
    {
        if (null == Obj)
            return;

        aniObj = Obj;
        aniLoaded = true;

        Logger.Log(" *********************** OnLoadAniPrefab *********************** ");

        ResReadyNotify();
    }

    private void OnLoadTexture(UnityEngine.Object Obj, string param)
    {
        if (null == Obj)
            return;

        textureObj = Obj;
        texLoaded = true;

        Logger.Log(" *********************** OnLoadTexture *********************** ");

        ResReadyNotify();
    }

    private void ResReadyNotify()
    {
        // If the panel is inactive when an asset arrives, all flags are cleared and no model is
        // built.
        if (!this.gameObject.activeSelf)
        {
            meshLoaded = false;
            texLoaded = false;
            aniLoaded = false;
            return;
        }

        // Default facing until the model is ready; the warrior's uiDirection replaces it once it
        // is built.
        SoldierRoot.transform.rotation = Quaternion.Euler(0.0f, 180.0f, 0.0f);

        if (meshLoaded && texLoaded && aniLoaded)
        {
            go = (GameObject)GameObject.Instantiate(meshObj);
            go.transform.parent = SoldierRoot.transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localRotation = Quaternion.identity;

            // Copies the "idle" clip from the animation asset onto the new model.
            CharacterLoader.CopyAnimation(go, aniObj, "idle");

            Texture texture = textureObj as Texture;
            SkinnedMeshRenderer rd = go.GetComponentInChildren<SkinnedMeshRenderer>();
            if (null != rd)
            {
                material = rd.material;
                material.shader = Shader.Find("Mobile/Diffuse");
                material.mainTexture = texture;
                // Queue 4000 is Unity's overlay queue, so the model draws after standard geometry.
                material.renderQueue = 4000;
            }

            // Moves the renderer's object to the layer named "GUI".
            go.GetComponentInChildren<SkinnedMeshRenderer>().gameObject.layer = LayerMask.NameToLayer("GUI");

            PBWarriorItemConf config = App.Game.ConfigureMgr.GetWarriorConf(NewSoldierId);
            // Base scale 320 multiplied by uiSize; uiSize 0.5 gives 160 on each axis.
            Vector3 v = new Vector3(320.0f, 320.0f, 320.0f);
            v *= config.uiSize;
            go.transform.localScale = v;
            SoldierRoot.transform.rotation = Quaternion.Euler(0.0f, config.uiDirection, 0.0f);
        
            Logger.Log(" *********************** ResReadyNotify *********************** ");
        }
    }

    private void Awake()
    {
        // Runs before Start, so the panel uses the XData references whenever that component is
        // present.
        XDataBuildingUpgradeFrameWrapper xd = this.GetComponent<XDataBuildingUpgradeFrameWrapper>();
        if (xd != null)
        {
            this.enabled = xd.enabled;
            this.BarracksGroup = xd.BarracksGroup;
            this.CostResIcon = xd.CostResIcon;
            this.CostGold = xd.CostGold;
            this.CostTime = xd.CostTime;
            this.GoldCur = xd.GoldCur;
            this.GoldCurValue = xd.GoldCurValue;
            this.GoldIcon = xd.GoldIcon;
            this.GoldNext = xd.GoldNext;
            this.GoldNextValue = xd.GoldNextValue;
            this.GoldTitle = xd.GoldTitle;
            this.GoldTitleStore = xd.GoldTitleStore;
            this.GoldmineGroup = xd.GoldmineGroup;
            this.Grid = xd.Grid;
            this.HouseGroup = xd.HouseGroup;
            this.Name = xd.Name;
            this.NewIcon = xd.NewIcon;
            this.NewSoldier = xd.NewSoldier;
            this.NewSoldierName = xd.NewSoldierName;
            this.PopulationCurValue = xd.PopulationCurValue;
            this.PopulationIcon = xd.PopulationIcon;
            this.PopulationNextValue = xd.PopulationNextValue;
            this.PopulationTitle = xd.PopulationTitle;
            this.SoldierRoot = xd.SoldierRoot;
            this.SoldierSpace = xd.SoldierSpace;
            this.SoldierSpace2 = xd.SoldierSpace2;
            this.Title = xd.Title;
            this.TrainingInstituteGroup = xd.TrainingInstituteGroup;
            this.UpgradeBtn = xd.UpgradeBtn;
            this.UpgradeItem = xd.UpgradeItem;
            this.UpgradeLabel = xd.UpgradeLabel;
            this.textureUI = xd.textureUI;
        }
    }
}
