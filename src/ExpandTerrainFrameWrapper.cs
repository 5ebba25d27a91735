/*
 * Fills the terrain expansion panel with five monster items for the level after the user's current
 * city level. Each item gets a MonsterItemInfo through SendMessage, marked as dead, current or
 * locked by comparing its position with the user's enlargeProgress. The description label shows
 * the text of the config entry at the current progress. Helper methods map a level count of 3, 4
 * or 5 to one of three layout groups, and an index from 1 to 5 to a monster item. Awake copies the
 * inspector references from a sibling XData component.
 */
using System;
using LittleEmpire2;
using LittleEmpire2.GameLogic.UI.FrameAssistantScript;
using LittleEmpire2.GameLogic.DataSystem;
using config;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.GameState;
using UnityEngine;

public class ExpandTerrainFrameWrapper: MonoBehaviour
{
    private void Start()
    {}
    private void Update()
    {}

    /// <summary>
    /// Hides all three groups, then shows one: 3 shows Group1, 4 shows Group2 and 5 shows Group3.
    /// Any other count leaves all three hidden.
    /// </summary>
    private void SetGroupInfo(int Count)
    {
        Group1.SetActive(false);
        Group2.SetActive(false);
        Group3.SetActive(false);
        if (Count == 3)
        {
            Group1.SetActive(true);
        }
        else if (Count == 4)
        {
            Group2.SetActive(true);
        }
        else if (Count == 5)
        {
            Group3.SetActive(true);
        }
    }
    int GetMaxLevelCount()
    {
        // The level count is fixed at 5.
        int MaxLevelCount = 5;
        return MaxLevelCount;
    }

    /// <summary>
    /// Maps a 1-based index to MonsterItem1 through MonsterItem5. Any other index returns null.
    /// </summary>
    GameObject GetCurMonsterItem(int Index)
    {
        GameObject MonsterItem = null;
        if (Index == 1)
        {
            MonsterItem = MonsterItem1;
        }
        else if (Index == 2)
        {
            MonsterItem = MonsterItem2;
        }
        else if (Index == 3)
        {
            MonsterItem = MonsterItem3;
        }
        else if (Index == 4)
        {
            MonsterItem = MonsterItem4;
        }
        else if (Index == 5)
        {
            MonsterItem = MonsterItem5;
        }
        return MonsterItem;
    }

    /// <summary>
    /// Uses the same 3, 4, 5 mapping as SetGroupInfo but returns the group instead of showing it.
    /// Any other count returns null.
    /// </summary>
    GameObject GetActiveGroup(int MaxLevelCount)
    {
        GameObject ActiveGroup = null;
        if (MaxLevelCount == 3)
        {
            ActiveGroup = Group1;
        }
        else if(MaxLevelCount == 4)
        {
            ActiveGroup = Group2;
        }
        else if (MaxLevelCount == 5)
        {
            ActiveGroup = Group3;
        }
        return ActiveGroup;
    }

    void SetExpandTerrainDesc()
    {
        int MaxLevelCount = GetMaxLevelCount();
       
        DataSysUser DataSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
        // i is the 1-based level index, which matches the numbering of GetCurMonsterItem.
        for (int i = 1; i <= MaxLevelCount; i++)
        {
            // Config entries are looked up for the next city level (cityLevel + 1) and position i.
            PBEnlargeInstanceConf EnlargeInstanceConf = App.Game.ConfigureMgr.GetEnlargeInstanceConf(DataSys.ViewUser.cityLevel + 1, i);
            GameObject MonsterItem = GetCurMonsterItem(i);

            MonsterItemInfo TempMonsterItemInfo = new MonsterItemInfo();

            if (EnlargeInstanceConf == null)
            {
                // 没有相应的配置信息
                UICommon.ShowMessageBox("PBEnlargeInstanceConf is null");
                // When an entry is missing, a message box appears and the item is sent as locked,
                // with MonsterId -1 and NeedLevel 1000.
                TempMonsterItemInfo.Dead = false;
                TempMonsterItemInfo.MonsterId = -1;
                TempMonsterItemInfo.UnOpen = true;
                TempMonsterItemInfo.NeedLevel = 1000;
                // With RequireReceiver, Unity reports an error if no component on the item handles
                // InitMonsterModelItem.
                MonsterItem.SendMessage("InitMonsterModelItem", TempMonsterItemInfo, SendMessageOptions.RequireReceiver);
            }
            else
            {
                // Example: with enlargeProgress 3, items 1 and 2 are dead, item 3 is current and
                // open, and items 4 and 5 are locked.
                if (i < DataSys.ViewUser.enlargeProgress)
                {
                    TempMonsterItemInfo.Dead = true;
                    TempMonsterItemInfo.MonsterId = EnlargeInstanceConf.uiMasterId;
                    TempMonsterItemInfo.UnOpen = false;
                    TempMonsterItemInfo.NeedLevel = EnlargeInstanceConf.minUserLevel;
                }
                else if (i == DataSys.ViewUser.enlargeProgress)
                {
                    TempMonsterItemInfo.Dead = false;
                    TempMonsterItemInfo.MonsterId = EnlargeInstanceConf.uiMasterId;
                    TempMonsterItemInfo.UnOpen = false;
                    TempMonsterItemInfo.NeedLevel = EnlargeInstanceConf.minUserLevel;
                }
                else
                {
                    TempMonsterItemInfo.Dead = false;
                    TempMonsterItemInfo.MonsterId = EnlargeInstanceConf.uiMasterId;
                    TempMonsterItemInfo.UnOpen = true;
                    TempMonsterItemInfo.NeedLevel = EnlargeInstanceConf.minUserLevel;
                }

                MonsterItem.SendMessage("InitMonsterModelItem", TempMonsterItemInfo, SendMessageOptions.RequireReceiver);
            }
          
        }

        // Reads the entry at the current progress. If none exists for that pair, reading
        // descriptionId throws NullReferenceException.
        PBEnlargeInstanceConf EnlargeInstanceConf2 = App.Game.ConfigureMgr.GetEnlargeInstanceConf(DataSys.ViewUser.cityLevel + 1, DataSys.ViewUser.enlargeProgress);
        UILabel DescLabel = Desc.GetComponent<UILabel>();
        DescLabel.text = MultilanguageMgr.GetMutiText(EnlargeInstanceConf2.descriptionId);
    }

    #region 界面迁移适配
    private XDataExpandTerrainFrameWrapper baseType;

    void Awake()
    {
        // When the XData component exists, its enabled flag and all eleven object references
        // replace this component's own.
        baseType = this.GetComponent<XDataExpandTerrainFrameWrapper>();

        if (baseType != null)
        {
            this.enabled = baseType.enabled;
            this.NeedLevel = baseType.NeedLevel;
            this.Desc = baseType.Desc;
            this.Group1 = baseType.Group1;
            this.Group2 = baseType.Group2;
            this.Group3 = baseType.Group3;
            this.BattleBtn = baseType.BattleBtn;
            this.MonsterItem1 = baseType.MonsterItem1;
            this.MonsterItem2 = baseType.MonsterItem2;
            this.MonsterItem3 = baseType.MonsterItem3;
            this.MonsterItem4 = baseType.MonsterItem4;
            this.MonsterItem5 = baseType.MonsterItem5;
        }
    }
    #endregion

    #region  界面组件的变量
    public GameObject NeedLevel;
    public GameObject Desc;
    public GameObject Group1;
    public GameObject Group2;
    public GameObject Group3;
    public GameObject BattleBtn;
    public GameObject MonsterItem1;
    public GameObject MonsterItem2;
    public GameObject MonsterItem3;
    public GameObject MonsterItem4;
    public GameObject MonsterItem5;
    #endregion
}
