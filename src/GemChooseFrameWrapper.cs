/*
 * Runs the gem picker for one slot of the equipment held in GemChooseFrame.ViewEquip, with
 * GemChooseFrame.SlotIndex naming the slot being edited. InitAllTables clears the four grids,
 * reads the player's gems, splits them into attack, defence and other lists by the configured gem
 * type, sorts each list, and fills each grid through BuildTable. Each row is a GemChooseItem
 * clone; picking one leads to ChooseGem, which checks for duplicates, sends the inlay request and
 * closes the frame. UnloadCurrentGem sends the removal request for the edited slot. Awake first
 * copies all scene references from an XDataGemChooseFrameWrapper on the same object when one is
 * present.
 */
using UnityEngine;
using System.Collections.Generic;
using LittleEmpire2;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;

public class GemChooseFrameWrapper : MonoBehaviour
{

    /// <summary>
    /// The four toggles pick a tab, and each grid below holds that tab's rows; each grid's parent
    /// must carry a UIScrollView, since building and clearing call ResetPosition on it.
    /// </summary>
    public UIToggle All;
    public UIToggle Attack;
    public UIToggle Defence;
    public UIToggle Other;
    public GameObject AllGrid;
    public GameObject AttackGrid;
    public GameObject DefenceGrid;
    public GameObject OtherGrid;
    /// <summary>
    /// TemplateItem is cloned once per listed gem and must carry a GemChooseItem; UnloadItem is
    /// cloned at most once, into the all-gems grid.
    /// </summary>
    public GameObject TemplateItem;
    public GameObject UnloadItem;

    enum ETable
    {
        all,
        attack,
        defence,
        other,
    }
    /// <summary>
    /// Records the last tab whose toggle became checked; RefreshTable reads it.
    /// </summary>
    ETable currentTable = ETable.all;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// The toggle callbacks act only when their toggle is now on, so the toggle being switched off
    /// leaves currentTable alone.
    /// </summary>
    public void AllCheck()
    {
        if (All.value)
        {
            currentTable = ETable.all;
            RefreshTable();
        }
    }

    public void AttackCheck()
    {
        if (Attack.value)
        {
            currentTable = ETable.attack;
            RefreshTable();
        }
    }

    public void DefenceCheck()
    {
        if (Defence.value)
        {
            currentTable = ETable.defence;
            RefreshTable();
        }
    }

    public void OtherCheck()
    {
        if (Other.value)
        {
            currentTable = ETable.other;
            RefreshTable();
        }
    }

    public void RefreshTable()
    {
        switch (currentTable)
        {
            case ETable.all:
                break;
            case ETable.attack:
                break;
            case ETable.defence:
                break;
            case ETable.other:
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Sorts by descending ViewGem.gid: comparing gid 5 with gid 9 returns 1, so 9 comes before 5;
    /// equal gids compare as 0.
    /// </summary>
    int DefaultComparator(UIGameItem lhs, UIGameItem rhs)
    {
        int ret;
        if (lhs.ViewGem.gid == rhs.ViewGem.gid)
        {
            ret = 0;
        }
        else
        {
            ret = lhs.ViewGem.gid < rhs.ViewGem.gid ? 1 : -1;
        }
        return ret;
    }

    //初始化所有页签列表内容
    public void InitAllTables()
    {
        //首先清空列表
        ClearAllTableContent();

        //创建数据序列
        DataSysItem item = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ITEM) as DataSysItem;
        // Every gem goes into the full list, and it also goes into exactly one typed list: type 1
        // to attack, type 2 to defence, and any other type value to other.
        List<UIGameItem> list = item.GetGemList();
        List<UIGameItem> sortedList = new List<UIGameItem>();
        List<UIGameItem> attackList = new List<UIGameItem>();
        List<UIGameItem> defenceList = new List<UIGameItem>();
        List<UIGameItem> otherList = new List<UIGameItem>();
        foreach (UIGameItem gem in list)
        {
            sortedList.Add(gem);
            var conf = App.Game.ConfigureMgr.GetGemConf(gem.Gid);
            if (conf.type == 1)
            {
                attackList.Add(gem);
            }
            else if (conf.type == 2)
            {
                defenceList.Add(gem);
            }
            else
            {
                otherList.Add(gem);
            }
        }
        // The four lists are sorted independently with the same comparator, so every tab shows
        // gems in the same relative order.
        sortedList.Sort(DefaultComparator);
        attackList.Sort(DefaultComparator);
        defenceList.Sort(DefaultComparator);
        otherList.Sort(DefaultComparator);
        // Only the all-gems tab passes true, so the unload entry can appear in that grid alone.
        BuildTable(sortedList, AllGrid, true);
        BuildTable(attackList, AttackGrid);
        BuildTable(defenceList, DefenceGrid);
        BuildTable(otherList, OtherGrid);
    }

    /// <summary>
    /// Collects the gid in the edited slot and the gids in the other three slots. If SlotIndex is
    /// outside 0 to 3, the current gid stays 0 and the exclusion list stays empty, so no gem is
    /// filtered out and no unload entry is added.
    /// </summary>
    void BuildTable(List<UIGameItem> dataList, GameObject Grid, bool needUnloadItem = false)
    {
        List<int> currentGemsList = new List<int>();
        int currentSlotGid = 0;
        if (GemChooseFrame.SlotIndex == 0)
        {
            currentSlotGid = GemChooseFrame.ViewEquip.slot0Gid;
            currentGemsList.Add(GemChooseFrame.ViewEquip.slot1Gid);
            currentGemsList.Add(GemChooseFrame.ViewEquip.slot2Gid);
            currentGemsList.Add(GemChooseFrame.ViewEquip.slot3Gid);
        }
        else if (GemChooseFrame.SlotIndex == 1)
        {
            currentSlotGid = GemChooseFrame.ViewEquip.slot1Gid;
            currentGemsList.Add(GemChooseFrame.ViewEquip.slot0Gid);
            currentGemsList.Add(GemChooseFrame.ViewEquip.slot2Gid);
            currentGemsList.Add(GemChooseFrame.ViewEquip.slot3Gid);
        }
        else if (GemChooseFrame.SlotIndex == 2)
        {
            currentSlotGid = GemChooseFrame.ViewEquip.slot2Gid;
            currentGemsList.Add(GemChooseFrame.ViewEquip.slot0Gid);
            currentGemsList.Add(GemChooseFrame.ViewEquip.slot1Gid);
            currentGemsList.Add(GemChooseFrame.ViewEquip.slot3Gid);
        }
        else if (GemChooseFrame.SlotIndex == 3)
        {
            currentSlotGid = GemChooseFrame.ViewEquip.slot3Gid;
            currentGemsList.Add(GemChooseFrame.ViewEquip.slot0Gid);
            currentGemsList.Add(GemChooseFrame.ViewEquip.slot1Gid);
            currentGemsList.Add(GemChooseFrame.ViewEquip.slot2Gid);
        }

        //如果需要显示拔除按钮，添加之
        if (needUnloadItem && currentSlotGid > 0)
        {
            // Added only when the edited slot holds a gem (gid above 0), and placed before the gem
            // rows so it sits first among this call's children.
            GameObject itemObj = Instantiate(UnloadItem);
            itemObj.SetActive(true);
            GUIFrameBuilder.TransformLanguage(itemObj);
            itemObj.transform.parent = Grid.transform;
            itemObj.transform.localPosition = Vector3.zero;
            itemObj.transform.localScale = Vector3.one;
        }

        //为列表生成模型
        foreach (UIGameItem item in dataList)
        {
            //已装备的宝石不在列表中显示
            if (currentGemsList.Contains(item.ViewGem.gid))
            {
                // Only the other three slots' gids are in the exclusion list, so the gem already
                // in the edited slot stays listed and can be picked again.
                continue;
            }

            // Each clone is parented under the grid, then reset to zero local position and unit
            // scale, so the UIGrid reposition below decides where it goes.
            GameObject itemObj = Instantiate(TemplateItem);
            GUIFrameBuilder.TransformLanguage(itemObj);
            itemObj.transform.parent = Grid.transform;
            itemObj.transform.localPosition = Vector3.zero;
            itemObj.transform.localScale = Vector3.one;
            itemObj.GetComponent<GemChooseItem>().RefreshItem(item);
        }

        // The grid is flagged for repositioning before the scroll view resets, and the scroll
        // ability is then reset for that grid with the value 3.
        Grid.GetComponent<UIGrid>().repositionNow = true;
        Grid.transform.parent.GetComponent<UIScrollView>().ResetPosition();

        LittleEmpire2.UnityEx.UIGridExtension.ResetScrollAbility(Grid.GetComponent<UIGrid>(), 3);
    }

    //初始化时先清空列表内容
    void ClearAllTableContent()
    {
        ClearTableContent(AllGrid);
        ClearTableContent(AttackGrid);
        ClearTableContent(DefenceGrid);
        ClearTableContent(OtherGrid);
    }

    /// <summary>
    /// GetComponentsInChildren with true also returns inactive children and the grid's own
    /// transform; the grid itself is skipped so that only its contents are destroyed.
    /// </summary>
    void ClearTableContent(GameObject Grid)
    {
        //清空列表
        Transform[] childTransforms = Grid.GetComponentsInChildren<Transform>(true);
        foreach (Transform trans in childTransforms)
        {
            if (trans.gameObject == Grid)
            {
                continue;
            }
            // Destroying a parent also takes its descendants, and those descendants appear in the
            // same array too; Unity defers the actual removal until the end of the frame.
            Destroy(trans.gameObject);
        }
        Grid.transform.parent.GetComponent<UIScrollView>().ResetPosition();
    }

    //装备当前页签选择的宝石
    public void ChooseGem(UIGameItem item)
    {
        //如果需要装备的宝石与当前槽位已装备宝石相同，不做重复检查
        if ((GemChooseFrame.SlotIndex == 0 && GemChooseFrame.ViewEquip.slot0Gid == item.ViewGem.gid)
            || (GemChooseFrame.SlotIndex == 1 && GemChooseFrame.ViewEquip.slot1Gid == item.ViewGem.gid)
            || (GemChooseFrame.SlotIndex == 2 && GemChooseFrame.ViewEquip.slot2Gid == item.ViewGem.gid)
            || (GemChooseFrame.SlotIndex == 3 && GemChooseFrame.ViewEquip.slot3Gid == item.ViewGem.gid))
        {
        }
        //如果需装备的宝石与其他已装备宝石有重复，则不允许
        else if (GemChooseFrame.ViewEquip.slot0Gid == item.ViewGem.gid
            || GemChooseFrame.ViewEquip.slot1Gid == item.ViewGem.gid
            || GemChooseFrame.ViewEquip.slot2Gid == item.ViewGem.gid
            || GemChooseFrame.ViewEquip.slot3Gid == item.ViewGem.gid)
        {
            // Reached only when the picked gid sits in a different slot of the same equipment; no
            // request is sent and the frame stays open.
            UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_219"), 0);//不允许装备已装备的宝石
            return;
        }

        //装备
        HttpItemSender.SendGemInlayRequset(GemChooseFrame.ViewEquip.id, item.ViewGem.id, GemChooseFrame.SlotIndex);
        // The frame closes right after the request is sent, without waiting for a reply. A gem
        // matching the edited slot's current gem also reaches this point.
        App.Game.GUIFrameMgr.DeActive((int)GameFrameID.GemChooseFrame, false);
    }

    //拔除当前槽位的宝石
    public void UnloadCurrentGem()
    {
        //如果当前槽位没有镶嵌宝石，提示并返回
        if ((GemChooseFrame.SlotIndex == 0 && GemChooseFrame.ViewEquip.slot0Gid == 0)
            || (GemChooseFrame.SlotIndex == 1 && GemChooseFrame.ViewEquip.slot1Gid == 0)
            || (GemChooseFrame.SlotIndex == 2 && GemChooseFrame.ViewEquip.slot2Gid == 0)
            || (GemChooseFrame.SlotIndex == 3 && GemChooseFrame.ViewEquip.slot3Gid == 0))
        {
            // Shown when the edited slot's gid is 0; a SlotIndex outside 0 to 3 matches no clause
            // and falls through to the request.
            UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_318"), 0);
            return;
        }
        // Unlike ChooseGem, this leaves the frame open after sending.
        HttpItemSender.SendGemUnInlayRequset(GemChooseFrame.ViewEquip.id, GemChooseFrame.SlotIndex);
    }

    public void CloseUI()
    {
        App.Game.GUIFrameMgr.DeActive((int)GameFrameID.GemChooseFrame, false);
    }

    /// <summary>
    /// Awake runs before Start and before any button callback, so the copied references are in
    /// place before InitAllTables or BuildTable can use them.
    /// </summary>
    void Awake()
    {
        //xData WrapperInfo
        XDataGemChooseFrameWrapper xData = this.GetComponent<XDataGemChooseFrameWrapper>();
        if (xData != null)
        {
            this.enabled = xData.enabled;
            this.All = xData.All;
            this.Attack = xData.Attack;
            this.Defence = xData.Defence;
            this.Other = xData.Other;
            this.AllGrid = xData.AllGrid;
            this.AttackGrid = xData.AttackGrid;
            this.DefenceGrid = xData.DefenceGrid;
            this.OtherGrid = xData.OtherGrid;
            this.TemplateItem = xData.TemplateItem;
            this.UnloadItem = xData.UnloadItem;
        }
    }
}
