/*
 * Lets the player pick runes to equip, one ability type at a time. The active toggle picks an
 * ability, RefreshTable lists the owned runes that raise it, sorted and split into rows of three,
 * and ChooseRune adds or removes a gid in the shared EquipedRune list of the rune data system.
 * RefreshSelectedRunes copies that list into the slot widgets and tells the list items to redraw
 * their masks. Closing hands the selection back to RuneChooseFrame to roll back, while confirming
 * sends the list to the server. Awake wires all fields from the data component, so it must run
 * before InitUI.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using LittleEmpire2.Base;
using LittleEmpire2.Base.InfiniteList;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;
using config;

public class RuneChooseFrameWrapper : MonoBehaviour {

    public InfiniteListPopulator listPopulator;
    public RuneChooseItem[] SelectedRunes;
    public GameObject[] Locks;
    public UIToggle ToggleAtk;
    public UIToggle ToggleDef;
    public UIToggle ToggleAp;
    public UIToggle ToggleMagicArmor;
    public UIToggle ToggleHp;
    /// <summary>
    /// Ability type of the table last built, checked by RefreshTable to skip a rebuild for the same
    /// type.
    /// </summary>
    PBAbilityType currentAblityType;
    /// <summary>
    /// Number of rune gids in each row of the list.
    /// </summary>
    int itemPerLine = 3;
    void InitUI()
    {
        ToggleSwitchNotice();
        RefreshSelectedRunes();

        // Maps a rune slot count to the level of the first config entry that grants it; later
        // entries with the same count and entries with zero runes are ignored.
        Dictionary<int, int> indexCountMapping = new Dictionary<int, int>();
        foreach (PBUserLevelConf item in LittleEmpire2.App.Game.ConfigureMgr.Cfg.levelConf)
        {
            if (!indexCountMapping.ContainsKey(item.runeCount) && item.runeCount > 0)
            {
                indexCountMapping.Add(item.runeCount, item.userLevel);
            }
        }
        DataSysUser dataSysUser = LittleEmpire2.App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
        foreach (int index in indexCountMapping.Keys)
        {
            // Slot counts start at one, so count 2 uses Locks[1]; that lock shows while the
            // player's level is below the level that grants the slot.
            Locks[index - 1].SetActive(dataSysUser.ViewUser.level < indexCountMapping[index]);
        }
    }

    public void ToggleSwitchNotice()
    {
        // Every collider is turned back on first, then only the selected toggle's collider is
        // turned off so it can't be clicked again; the first toggle found on, in this order, wins.
        RefershBoxColliders();
        if (ToggleAtk.value)
        {
            ToggleAtk.GetComponent<BoxCollider>().enabled = false;
            RefreshTable(PBAbilityType.Attack);
        }
        else if (ToggleDef.value)
        {
            ToggleDef.GetComponent<BoxCollider>().enabled = false;
            RefreshTable(PBAbilityType.Defense);
        }
        else if (ToggleAp.value)
        {
            ToggleAp.GetComponent<BoxCollider>().enabled = false;
            RefreshTable(PBAbilityType.Ap);
        }
        else if (ToggleMagicArmor.value)
        {
            ToggleMagicArmor.GetComponent<BoxCollider>().enabled = false;
            RefreshTable(PBAbilityType.MagicArmor);
        }
        else if (ToggleHp.value)
        {
            ToggleHp.GetComponent<BoxCollider>().enabled = false;
            RefreshTable(PBAbilityType.HpValue);
        }
    }

    public void RefershBoxColliders()
    {
        ToggleAtk.GetComponent<BoxCollider>().enabled = true;
        ToggleDef.GetComponent<BoxCollider>().enabled = true;
        ToggleAp.GetComponent<BoxCollider>().enabled = true;
        ToggleMagicArmor.GetComponent<BoxCollider>().enabled = true;
        ToggleHp.GetComponent<BoxCollider>().enabled = true;
    }

    public void RefreshTable(PBAbilityType abilityType)
    {
        // Returns early when the type has not changed, so clicking the same ability keeps the
        // current list.
        if (currentAblityType == abilityType)
        {
            return;
        }
        currentAblityType = abilityType;
        DataSysRune dataSysRune = LittleEmpire2.App.Game.DataSysMgr.GetDataSys(DataSysID.DS_RUNE) as DataSysRune;
        System.Collections.ArrayList dataList = new System.Collections.ArrayList();
        List<PBHeroRuneConf> runConfigs = new List<PBHeroRuneConf>();
        foreach (PBHeroRuneConf item in LittleEmpire2.App.Game.ConfigureMgr.Cfg.heroRuneConf)
        {
            // A quality of -1 leaves the rune out, so only runes with a current quality are
            // listed.
            if (dataSysRune.GetCurrentRuneQuality(item.gid) == -1)
            {
                continue;
            }
            if (item.ability.Contains(abilityType))
            {
                runConfigs.Add(item);
            }
        }
        // Runes are ordered by the attribute they add for this ability, then by current quality,
        // with gid as the last tie-break.
        runConfigs.Sort(new CompareChain<PBHeroRuneConf>(false)
            .Add<int>((PBHeroRuneConf item) => { return item.GetCurrentAddAtt(abilityType); }, true)
            .Add<int>((PBHeroRuneConf item) => { return item.GetCurrentQuality() ; }, true)
            .Add<int>((PBHeroRuneConf item) => { return item.gid; }, true));
        // Splits the sorted gids into rows of itemPerLine; for example 7 runes give rows of 3, 3
        // and 1.
        int n = 0;
        while(n < runConfigs.Count)
        {
            List<int> items = new List<int>();
            for (int i = n; i < runConfigs.Count && i < n + itemPerLine; i++)
            {
                items.Add(runConfigs[i].gid);
            }
            dataList.Add(items);
            n += itemPerLine;
        }

        listPopulator.InitTableView(dataList, 0);
    }

    void ChooseRune(int gid)
    {
        DataSysRune dataSysRune = LittleEmpire2.App.Game.DataSysMgr.GetDataSys(DataSysID.DS_RUNE) as DataSysRune;
        // Works as a toggle with no limit check here; RefreshSelectedRunes indexes SelectedRunes
        // by position, so the list must not hold more gids than there are slots.
        if (dataSysRune.EquipedRune.Contains(gid))
        {
            dataSysRune.EquipedRune.Remove(gid);
        }
        else
        {
            dataSysRune.EquipedRune.Add(gid);
        }
        RefreshSelectedRunes();
    }

    void RefreshSelectedRunes()
    {
        DataSysRune dataSysRune = LittleEmpire2.App.Game.DataSysMgr.GetDataSys(DataSysID.DS_RUNE) as DataSysRune;
        for (int i = 0; i < dataSysRune.EquipedRune.Count; ++i)
        {
            SelectedRunes[i].RefreshChooseItem(dataSysRune.EquipedRune[i]);
            SelectedRunes[i].gameObject.SetActive(true);
        }

        // Slots past the last equipped rune are hidden, so a removal leaves no stale entry.
        for (int i = dataSysRune.EquipedRune.Count; i < SelectedRunes.Length; ++i)
        {
            SelectedRunes[i].gameObject.SetActive(false);
        }

        // DontRequireReceiver lets list children that have no RefreshSelectedMask handler ignore
        // the message.
        listPopulator.BroadcastMessage("RefreshSelectedMask", SendMessageOptions.DontRequireReceiver);
    }

    void CloseUI()
    {
        // RollBackEquipedRunes is called before the frame is deactivated, so an unconfirmed
        // selection is handed back to RuneChooseFrame on close.
        RuneChooseFrame.Instance.RollBackEquipedRunes();
        LittleEmpire2.App.Game.GUIFrameMgr.DeActive((int)GameFrameID.RuneChooseFrame, false);
    }

    void ConfirmRunChoose()
    {
        // In cross-server mode the flag tells attack (eCrossArena, true) from defense
        // (eCrossArenaDef, false); any other prepare type sends nothing.
        if (HeroListFrame.viewMulServerPvpHeros)
        {
            DataSysRune dataSysRune = LittleEmpire2.App.Game.DataSysMgr.GetDataSys(DataSysID.DS_RUNE) as DataSysRune;
            if (FightHeroPrepareFrame.Instance.PrepareType == FightHeroPrepareFrame.EPrepareType.eCrossArena)
            {
                HttpMulServerPvpSender.SendCrossArenaHeroRuneOperationRequest(true, dataSysRune.EquipedRune, null);
            }
            else if (FightHeroPrepareFrame.Instance.PrepareType == FightHeroPrepareFrame.EPrepareType.eCrossArenaDef)
            {
                HttpMulServerPvpSender.SendCrossArenaHeroRuneOperationRequest(false, dataSysRune.EquipedRune, null);
            }
        }
        else
        {
            DataSysRune dataSysRune = LittleEmpire2.App.Game.DataSysMgr.GetDataSys(DataSysID.DS_RUNE) as DataSysRune;
            // Outside cross-server mode the whole equipped list goes to the normal rune sender.
            LittleEmpire2.GameLogic.HttpMsgSender.HttpRuneSender.SendRuneChooseMessage(dataSysRune.EquipedRune);
        }
    }

    void Awake()
    {
        XDataRuneChooseFrameWrapper xData =
             this.gameObject.GetComponent<XDataRuneChooseFrameWrapper>();
        if (xData != null)
        {
            this.enabled = xData.enabled;
            if (xData.listPopulator != null)
            {
                listPopulator = xData.listPopulator.gameObject.GetComponent<InfiniteListPopulator>();
                if (listPopulator == null)
                {
                    listPopulator = xData.listPopulator.gameObject.AddComponent<InfiniteListPopulator>();
                }
            }

            // The slot array keeps the data component's length; a null entry there stays null
            // here.
            SelectedRunes = new RuneChooseItem[xData.SelectedRunes.Length];
            for (int i = 0; i < xData.SelectedRunes.Length; ++i)
            {
                if (xData.SelectedRunes[i] != null)
                {
                    SelectedRunes[i] = xData.SelectedRunes[i].gameObject.GetComponent<RuneChooseItem>();
                    if (SelectedRunes[i] == null)
                    {
                        SelectedRunes[i] = xData.SelectedRunes[i].gameObject.AddComponent<RuneChooseItem>();
                    }
                }
            }

            ToggleAtk = xData.ToggleAtk;
            ToggleDef = xData.ToggleDef;
            ToggleAp = xData.ToggleAp;
            ToggleMagicArmor = xData.ToggleMagicArmor;
            ToggleHp = xData.ToggleHp;

            Locks = xData.Locks;
        }

        // All slots start hidden until RefreshSelectedRunes shows the equipped ones; this runs
        // even when there is no data component, using the inspector array.
        for (int i = 0; i < SelectedRunes.Length; ++i)
        {
            SelectedRunes[i].gameObject.SetActive(false);
        }
    }
}
