/*
 * Runs the equipment gem-inlay panel. It lists the player's equipment in four tabbed tables (all,
 * weapons, armor made of helmets plus armor, decorations) and, for the chosen piece, shows its
 * icon, name, level, quality stars and four gem slots. ChooseEquip records the selection,
 * highlights it in the visible grid, stores the equipment in the static EquipInlayFrame.ViewEquip
 * and draws the detail area. GemInlay reads that static, so a piece must be chosen before a slot
 * is tapped. OnInlaySuccess and OnUnInlaySuccess take the updated equipment and refresh the
 * matching list cells, the detail area and the visible table.
 */
using LittleEmpire2;
using LittleEmpire2.Base.InfiniteList;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.Utils;
using LittleEmpire2.UnityEx;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using view;



public partial class EquipInlayFrameWapper : MonoBehaviour
{
    public UISprite Icon;
    public UISprite IconBackGound;
    public UISprite IconBackGoundTex;
    public UILabel Desc;
    public GameObject MainDesc;
    public UILabel EquipName;
    public UILabel Level;

    public InfiniteListPopulator AllListPopulator;
    public InfiniteListPopulator WeaponListPopulator;
    public InfiniteListPopulator ArmorListPopulator;
    public InfiniteListPopulator DecorationListPopulator;

    public UIToggle AllToggle;
    public UIToggle WeaponToggle;
    public UIToggle ArmorToggle;
    public UIToggle DecorationToggle;

    public GameObject TemplateItem;

    public GameObject AllGrid;
    public GameObject ArmorGrid;
    public GameObject WeaponGrid;
    public GameObject DecorationGrid;
    public GameObject Star;
    public GameObject StarParent;
    public GameObject[] GemSlots;
    public GameObject[] GemIcons;
    public UILabel[] GemAtts;
    public UILabel[] GemUnloadLabel;
    public GameObject effect;
    /// <summary>
    /// Filled in Start from the children of effect; OnInlaySuccess walks this array, so Start must
    /// have run before an inlay result arrives.
    /// </summary>
    ParticleSystem[] particleSystem;
    /// <summary>
    /// Id of the equipment picked in ChooseEquip; 0 means nothing is picked, and it is reset on
    /// both enable and disable.
    /// </summary>
    long selectEquipId;
    void Start()
    {
        // Stopping every system here keeps the effect still until an inlay succeeds.
        particleSystem = effect.GetComponentsInChildren<ParticleSystem>();
        for (int i = 0; i < particleSystem.Length; i++)
        {
            particleSystem[i].Stop();
        }
    }

    void OnEnable()
    {
        selectEquipId = 0;
    }

    void OnDisable()
    {
        selectEquipId = 0;
        // currentSelectId is static on EquipItem, so clearing it here keeps a later opening of any
        // list from showing the old highlight.
        EquipItem.currentSelectId = 0;
    }

    public void UpdateItem(PBViewEquip viewEquip)
    {
        // All four grids are searched because the same piece can sit in the All grid and in its
        // category grid at once. Each cell whose equipment id matches gets a new UIGameItem
        // wrapping the updated data. Cells with no Item are skipped.
        List<EquipItem> items = new List<EquipItem>();
        items.AddRange(AllGrid.GetAllComponentsInChildren<EquipItem>());
        items.AddRange(WeaponGrid.GetAllComponentsInChildren<EquipItem>());
        items.AddRange(ArmorGrid.GetAllComponentsInChildren<EquipItem>());
        items.AddRange(DecorationGrid.GetAllComponentsInChildren<EquipItem>());
        foreach (var item in items)
        {
            if (item.Item != null)
            {
                if (item.Item.ViewEquip.id == viewEquip.id)
                {
                    item.UpdateItem(new UIGameItem(viewEquip));
                }
            }
        }
    }

    public void OnInlaySuccess(PBViewEquip viewEquip)
    {
        UpdateItem(viewEquip);
        InitUI(viewEquip);
        for (int i = 0; i < particleSystem.Length; i++)
        {
            // Simulate(0) rewinds each system to its start, so a second success replays the effect
            // from the beginning instead of continuing it.
            particleSystem[i].Simulate(0);
            particleSystem[i].Play();
        }
        UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_875"), 0);
        RebuildTables();
    }

    public void OnUnInlaySuccess(PBViewEquip viewEquip)
    {
        UpdateItem(viewEquip);
        InitUI(viewEquip);
        RebuildTables();
    }

    /// <summary>
    /// Each widget is null-checked, so an unassigned reference is skipped. A null name gives empty
    /// text; any other name is treated as a text key and translated, and the label is tinted by
    /// quality.
    /// </summary>
    void RefreshIcon(string icon, string name, int quality)
    {

        if (null != Icon)
        {
            Icon.spriteName = icon;
        }

        if (null != IconBackGound)
        {
            IconBackGound.spriteName = UIUtils.GetSpriteNameByQuality(quality);
        }
        if (null != IconBackGoundTex)
        {
            IconBackGoundTex.spriteName = UIUtils.GetBackgroundNameByQuality(quality);
        }

        if (null != EquipName)
        {
            EquipName.text = name == null ? string.Empty : MultilanguageMgr.GetMutiText(name);
            EquipName.color = UIUtils.GetQualityColor(quality);
        }

    }

    /// <summary>
    /// Builds only the tab whose toggle is on and puts the detail area into its empty state.
    /// </summary>
    public void InitAllTables()
    {

        BuildOrShowTargetTable();
        InitUI(null);

    }

    /// <summary>
    /// Rebuilds the visible tab, then resets all four scroll views so none is left scrolled past a
    /// list that may have changed length.
    /// </summary>
    void RebuildTables()
    {
        BuildOrShowTargetTable();
        AllListPopulator.GetComponent<UIScrollView>().ResetPosition();
        ArmorListPopulator.GetComponent<UIScrollView>().ResetPosition();
        DecorationListPopulator.GetComponent<UIScrollView>().ResetPosition();
        WeaponListPopulator.GetComponent<UIScrollView>().ResetPosition();
    }

    public void BuildOrShowTargetTable()
    {
        // ReBuildBagList runs first so the lists read below reflect the current bag.
        DataSysItem dataItem = LittleEmpire2.App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ITEM) as DataSysItem;
        dataItem.ReBuildBagList();
        List<UIGameItem> armors = new List<UIGameItem>();
        armors.AddRange(dataItem.GetHelmetList());
        armors.AddRange(dataItem.GetArmorList());
        
        // Toggles are tested in the order All, Weapon, Armor, Decoration and the first one that is
        // on wins; if none is on, no table is built.
        if (AllToggle.value)
        {
            BuildTable(dataItem.GetEquipList(), AllListPopulator);
        }
        else if (WeaponToggle.value)
        {
            BuildTable(dataItem.GetWeaponList(), WeaponListPopulator);
        }
        else if (ArmorToggle.value)
        {
            BuildTable(armors, ArmorListPopulator);
        }
        else if (DecorationToggle.value)
        {
            BuildTable(dataItem.GetDecorationList(), DecorationListPopulator);
        }
    }

    public void EnableAllTable()
    {
        // Turns on the parent of each grid, which holds the tab's table.
        AllGrid.transform.parent.gameObject.SetActive(true);
        WeaponGrid.transform.parent.gameObject.SetActive(true);
        ArmorGrid.transform.parent.gameObject.SetActive(true);
        DecorationGrid.transform.parent.gameObject.SetActive(true);
    }

    /// <summary>
    /// For every toggle that is off, hides the first object in its UIToggledObjects activate list;
    /// a toggle with an empty list would throw here.
    /// </summary>
    void RealHideFunction()
    {
        if (!AllToggle.value)
        {
            AllToggle.GetComponent<UIToggledObjects>().activate[0].SetActive(false);
        }
        if (!WeaponToggle.value)
        {
            WeaponToggle.GetComponent<UIToggledObjects>().activate[0].SetActive(false);
        }
        if (!ArmorToggle.value)
        {
            ArmorToggle.GetComponent<UIToggledObjects>().activate[0].SetActive(false);
        }
        if (!DecorationToggle.value)
        {
            DecorationToggle.GetComponent<UIToggledObjects>().activate[0].SetActive(false);
        }

    }

    void HideOtherTable()
    {

        // The call is by name with a 0.1 second delay, so renaming RealHideFunction breaks it
        // silently.
        Invoke("RealHideFunction", 0.1f);
    }

    void BuildTable(List<UIGameItem> dataList, InfiniteListPopulator populator)
    {
        DataSysWarrior dataWarrior = (DataSysWarrior)LittleEmpire2.App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR);
        // Sorts the passed list itself, not a copy, by Quality and then by ViewEquip.level to
        // break ties.
        dataList.Sort(new CompareChain<UIGameItem>(true)
            .Add<int>(item => item.Quality, false)
            .Add<int>(item => item.ViewEquip.level, false));
        // The populator takes an ArrayList, so the sorted items are copied into one; returnIndex 0
        // asks it to start at the first entry.
        var datas = new System.Collections.ArrayList();
        var returnIndex = 0;
        int i;
        for (i = 0; i < dataList.Count; i++)
        {
            datas.Add(dataList[i]);
        }
        populator.InitTableView(datas, returnIndex);

    }

    void ClearTableContent(GameObject Grid)
    {
        // GetComponentsInChildren includes the grid's own Transform, which the loop skips so only
        // descendants are destroyed. Destroy takes effect at the end of the frame.
        var _items = Grid.GetComponentsInChildren<Transform>();

        foreach (var item in _items)
        {
            if (item.gameObject == Grid)
                continue;
            UnityEngine.Object.Destroy(item.gameObject);
        }
        Grid.transform.parent.GetComponent<UIScrollView>().ResetPosition();



    }

    /// <summary>
    /// A null argument gives the empty state: all four slots hidden (-1), no level text, no stars,
    /// icon background hidden and the MainDesc placeholder shown. Otherwise the equipment config is
    /// found by gid and the slots show their stored gem ids. Level is shown one-based: level 0
    /// becomes "Lv.1".
    /// </summary>
    void InitUI(PBViewEquip viewEquip)
    {
        if (null == viewEquip)
        {
            RefreshSlot(0, -1);
            RefreshSlot(1, -1);
            RefreshSlot(2, -1);
            RefreshSlot(3, -1);
            Level.text = string.Empty;
            RefreshStar(-1);
            IconBackGound.gameObject.SetActive(false);
            MainDesc.SetActive(true);
        }
        else
        {
            IconBackGound.gameObject.SetActive(true);
            MainDesc.SetActive(false);
            var conf = LittleEmpire2.App.Game.ConfigureMgr.GetEquipConf(viewEquip.gid);
            RefreshIcon(conf.icon, conf.nameId, conf.quality);
            Desc.text = MultilanguageMgr.GetMutiText(conf.information);
            Level.text = "Lv." + (viewEquip.level + 1).ToString();
            RefreshStar(conf.quality);

            RefreshSlot(0, viewEquip.slot0Gid);
            RefreshSlot(1, viewEquip.slot1Gid);
            RefreshSlot(2, viewEquip.slot2Gid);
            RefreshSlot(3, viewEquip.slot3Gid);

        }


    }
    /// <summary>
    /// Removes the old stars, then adds quality + 1 stars spaced 20 units apart around x = 0.
    /// Quality 2 gives x = -20, 0 and 20. Qualities 4 and 5 both give five stars, and any other
    /// value, such as the -1 from InitUI, gives none.
    /// </summary>
    void RefreshStar(int Quality)
    {

        NGUITools.DestroyChildren(StarParent.transform);

        switch (Quality)
        {
            case 1:
                AddStar(new Vector3(-10, 0, 0));
                AddStar(new Vector3(10, 0, 0));
                break;
            case 2:
                AddStar(new Vector3(-20, 0, 0));
                AddStar(new Vector3(0, 0, 0));
                AddStar(new Vector3(20, 0, 0));
                break;
            case 3:
                AddStar(new Vector3(-30, 0, 0));
                AddStar(new Vector3(-10, 0, 0));
                AddStar(new Vector3(10, 0, 0));
                AddStar(new Vector3(30, 0, 0));
                break;
            case 4:
            case 5:
                AddStar(new Vector3(-40, 0, 0));
                AddStar(new Vector3(-20, 0, 0));
                AddStar(new Vector3(0, 0, 0));
                AddStar(new Vector3(20, 0, 0));
                AddStar(new Vector3(40, 0, 0));
                break;
        }
    }
    /// <summary>
    /// The offset is scaled by GameItem.starDisRate * 2. With a rate of 1, x = -20 is placed at
    /// -40. Scale is reset to one after reparenting.
    /// </summary>
    void AddStar(Vector3 pos)
    {
        var obj = UnityEngine.Object.Instantiate(Star);
        obj.SetActive(true);
        obj.transform.parent = StarParent.transform;
        obj.transform.localScale = Vector3.one;
        obj.transform.localPosition = new Vector3(pos.x * GameItem.starDisRate * 2, pos.y, pos.z);
    }

    /// <summary>
    /// gemID -1 hides the whole slot. 0 shows an open slot with its unload label and no icon. A
    /// positive id looks up the gem config. The label reads attribute name, "+", value; percentage
    /// attributes divide by 100 and add "%", so 250 shows "+2.5%", while others show the raw
    /// number. If the config is missing, the slot is shown but its icon and text keep what they
    /// held before.
    /// </summary>
    public void RefreshSlot(int Index, int gemID)
    {
        if (gemID == -1)
        {
            GemAtts[Index].text = string.Empty;
            GemUnloadLabel[Index].gameObject.SetActive(false);
            GemSlots[Index].SetActive(false);
        }
        else if (gemID == 0)
        {
            GemSlots[Index].SetActive(true);
            GemIcons[Index].SetActive(false);
            GemUnloadLabel[Index].gameObject.SetActive(true);
            GemAtts[Index].text = string.Empty;
        }
        else
        {
            GemSlots[Index].SetActive(true);
            var gemConf = LittleEmpire2.App.Game.ConfigureMgr.GetGemConf(gemID);
            if (gemConf == null)
            {
                return;
            }
            GemIcons[Index].SetActive(true);
            GemIcons[Index].GetComponent<UISprite>().spriteName = gemConf.icon;
            GemUnloadLabel[Index].gameObject.SetActive(false);
            GemAtts[Index].text = MultilanguageMgr.GetMutiText(LittleEmpire2.App.Game.ConfigureMgr.GetAttributeConf(gemConf.ability).nameId) +
                "+" + (DataSysUser.IsAbilityTypePercentageShow(gemConf.ability) ? (gemConf.abilityValue / 100f).ToString() + "%" : gemConf.abilityValue.ToString());
        }

    }


    public void GemInlay(int index)
    {

        DataSysItem dataItem = LittleEmpire2.App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ITEM) as DataSysItem;
        dataItem.ReBuildBagList();
        List<UIGameItem> gemList = dataItem.GetGemList();
        int gemId = 0;
        List<int> allGem = new List<int>();

        // gemId is the gem in the tapped slot and allGem holds the other three slots. An index
        // outside 0 to 3 leaves gemId 0 and allGem empty.
        if (index == 0)
        {
            gemId = EquipInlayFrame.ViewEquip.slot0Gid;
            allGem.Add(EquipInlayFrame.ViewEquip.slot1Gid);
            allGem.Add(EquipInlayFrame.ViewEquip.slot2Gid);
            allGem.Add(EquipInlayFrame.ViewEquip.slot3Gid);
        }
        else if (index == 1)
        {
            gemId = EquipInlayFrame.ViewEquip.slot1Gid;
            allGem.Add(EquipInlayFrame.ViewEquip.slot0Gid);
            allGem.Add(EquipInlayFrame.ViewEquip.slot2Gid);
            allGem.Add(EquipInlayFrame.ViewEquip.slot3Gid);
        }
        else if (index == 2)
        {
            gemId = EquipInlayFrame.ViewEquip.slot2Gid;
            allGem.Add(EquipInlayFrame.ViewEquip.slot0Gid);
            allGem.Add(EquipInlayFrame.ViewEquip.slot1Gid);
            allGem.Add(EquipInlayFrame.ViewEquip.slot3Gid);
        }
        else if (index == 3)
        {
            gemId = EquipInlayFrame.ViewEquip.slot3Gid;
            allGem.Add(EquipInlayFrame.ViewEquip.slot0Gid);
            allGem.Add(EquipInlayFrame.ViewEquip.slot1Gid);
            allGem.Add(EquipInlayFrame.ViewEquip.slot2Gid);
        }
        if (gemList.Count != 0)
        {
            // Becomes true at the first bag gem whose gid is not already in another slot of this
            // equipment.
            bool _tag = false;
            foreach (UIGameItem itemGem in gemList)
            {
                if (allGem.Contains(itemGem.ViewGem.gid))
                {
                    continue;
                }
                _tag = true;
                break;
            }
            // With an empty slot and no usable gem, a toast replaces the chooser. For example,
            // slots [0, 101, 0, 0] with only gid-101 gems in the bag, tapping slot 0, stops here.
            // A filled slot always goes on, so its gem can be changed or removed.
            if (!_tag && gemId <= 0)
            {
                UICommon.ShowToast(MultilanguageMgr.GetMutiText("gem_inlay_no_gem"));
                return;
            }
        }
        // Covers an empty bag, which the loop above never checks.
        if (gemList.Count == 0 && gemId <= 0)
        {
            UICommon.ShowToast(MultilanguageMgr.GetMutiText("gem_inlay_no_gem"));
            return;
        }

        // The chooser reads these statics, so they must be set before it is activated.
        GemChooseFrame.ViewEquip = EquipInlayFrame.ViewEquip;
        GemChooseFrame.SourceFrameId = (int)GameFrameID.EquipInlayFrame;
        GemChooseFrame.SlotIndex = index;

        LittleEmpire2.App.Game.GUIFrameMgr.Active((int)GameFrameID.GemChooseFrame);
    }

    public void ChooseEquip(EquipItem equipItem)
    {
        // The id is stored before RefreshSelected, which broadcasts it, and the static ViewEquip
        // is set before any later GemInlay reads it.
        selectEquipId = equipItem.Item.ViewEquip.id;
        RefreshSelected();
        EquipInlayFrame.ViewEquip = equipItem.Item.ViewEquip;

        InitUI(equipItem.Item.ViewEquip);
    }

    /// <summary>
    /// Sends SelectEquip with selectEquipId to every object under the visible tab's grid only. The
    /// other grids are refreshed when they are rebuilt.
    /// </summary>
    public void RefreshSelected()
    {
        if (AllToggle.value)
        {
            AllGrid.BroadcastMessage("SelectEquip", selectEquipId);
        }
        else if (WeaponToggle.value)
        {
            WeaponGrid.BroadcastMessage("SelectEquip", selectEquipId);
        }
        else if (ArmorToggle.value)
        {
            ArmorGrid.BroadcastMessage("SelectEquip", selectEquipId);
        }
        else if (DecorationToggle.value)
        {
            DecorationGrid.BroadcastMessage("SelectEquip", selectEquipId);
        }
    }
    public void CloseUI()
    {
        LittleEmpire2.App.Game.GUIFrameMgr.DeActive((int)GameFrameID.EquipInlayFrame);
    }

    void Awake()
    {
        // When this component is present, every reference, and the enabled flag, is copied from it
        // and replaces inspector values. For each populator, the InfiniteListPopulator on the
        // referenced object is used, and one is added if that object has none. This runs before
        // Start, so effect comes from here.
        var _data = GetComponent<XDataEquipInlayFrameWapper>();
        if (_data != null)
        {
            enabled = _data.enabled;
            Icon = _data.Icon;
            IconBackGound = _data.IconBackGound;
            IconBackGoundTex = _data.IconBackGoundTex;
            Desc = _data.Desc;
            MainDesc = _data.MainDesc;
            EquipName = _data.EquipName;
            Level = _data.Level;
            if (_data.AllListPopulator != null)

            {
                AllListPopulator = _data.AllListPopulator.gameObject.GetComponent<InfiniteListPopulator>();

                if (AllListPopulator == null)
                {
                    AllListPopulator = _data.AllListPopulator.gameObject.AddComponent<InfiniteListPopulator>();

                   
                }
            }
            if (_data.WeaponListPopulator != null)
            {
                WeaponListPopulator = _data.WeaponListPopulator.gameObject.GetComponent<InfiniteListPopulator>();

                if (WeaponListPopulator == null)
                {
                    WeaponListPopulator = _data.WeaponListPopulator.gameObject.AddComponent<InfiniteListPopulator>();

                    
                }
            }

            if (_data.ArmorListPopulator != null)
            {
                ArmorListPopulator = _data.ArmorListPopulator.gameObject.GetComponent<InfiniteListPopulator>();
                if (ArmorListPopulator == null)
                {
                    ArmorListPopulator = _data.ArmorListPopulator.gameObject.AddComponent<InfiniteListPopulator>();

                    
                }
            }
            if (_data.DecorationListPopulator != null)
            {
                DecorationListPopulator = _data.DecorationListPopulator.gameObject.GetComponent<InfiniteListPopulator>();
                if (DecorationListPopulator == null)
                {
                    DecorationListPopulator = _data.DecorationListPopulator.gameObject.AddComponent<InfiniteListPopulator>();

                    
                }
            }
            AllToggle = _data.AllToggle;
            WeaponToggle = _data.WeaponToggle;
            ArmorToggle = _data.ArmorToggle;
            DecorationToggle = _data.DecorationToggle;
            TemplateItem = _data.TemplateItem;
            AllGrid = _data.AllGrid;
            ArmorGrid = _data.ArmorGrid;
            WeaponGrid = _data.WeaponGrid;
            DecorationGrid = _data.DecorationGrid;
            Star = _data.Star;
            StarParent = _data.StarParent;
            GemSlots = _data.GemSlots;
            GemIcons = _data.GemIcons;
            GemAtts = _data.GemAtts;
            GemUnloadLabel = _data.GemUnloadLabel;
            effect = _data.effect;
        }
    }
}
