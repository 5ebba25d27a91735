/*
 * Shows the runes for one ability type, chosen by five toggles. ToggleSwitchNotice takes the first
 * checked toggle, turns off its collider, and passes its ability type to RefreshTable.
 * RefreshTable filters the rune configs, puts runes that have a quality ahead of those that don't,
 * and hands their gids to the list populator. When an XDataRuneFrameWrapper is attached, Awake
 * copies the toggle and list references from it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using config;
using LittleEmpire2;
using LittleEmpire2.GameLogic;
using LittleEmpire2.Base.InfiniteList;
using LittleEmpire2.Base.Util;

public class RuneFrameWrapper : MonoBehaviour
{
    public InfiniteListPopulator listPopulator;

    public UIToggle ToggleAtk;
    public UIToggle ToggleDef;
    public UIToggle ToggleAp;
    public UIToggle ToggleMagicArmor;
    public UIToggle ToggleHp;

    /// <summary>
    /// Holds the ability type of the table last built, so RefreshTable can return early when the
    /// same type is asked for again.
    /// </summary>
    PBAbilityType currentAblityType;

    void InitUI()
    {
        ToggleSwitchNotice();
    }


    public void ToggleSwitchNotice()
    {
        // All colliders are re-enabled first, so only the newly checked toggle ends up blocked.
        // For example, moving from Atk to Def re-enables Atk before Def's collider is turned off.
        RefershBoxColliders();
        // Toggles are tested in a fixed order and only the first checked one counts. If none is
        // checked, the table is left unchanged.
        if(ToggleAtk.value)
        {
            ToggleAtk.GetComponent<BoxCollider>().enabled = false;
            RefreshTable(PBAbilityType.ABILITY_ATT_PHY);
        }
        else if (ToggleDef.value)
        {
            ToggleDef.GetComponent<BoxCollider>().enabled = false;
            RefreshTable(PBAbilityType.ABILITY_DEF_PHY);
        }
        else if (ToggleAp.value)
        {
            ToggleAp.GetComponent<BoxCollider>().enabled = false;
            RefreshTable(PBAbilityType.ABILITY_ATT_MAGIC);
        }
        else if (ToggleMagicArmor.value)
        {
            ToggleMagicArmor.GetComponent<BoxCollider>().enabled = false;
            RefreshTable(PBAbilityType.ABILITY_DEF_MAGIC);
        }
        else if (ToggleHp.value)
        {
            ToggleHp.GetComponent<BoxCollider>().enabled = false;
            RefreshTable(PBAbilityType.ABILITY_HP);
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
        if (currentAblityType == abilityType)
        {
            return;
        }
        currentAblityType = abilityType;
        List<PBHeroRuneConf> RuneList = new List<PBHeroRuneConf>();
        List<PBHeroRuneConf> UnHaveRuneList = new List<PBHeroRuneConf>(); 
        foreach (PBHeroRuneConf runeConf in App.Game.ConfigureMgr.Cfg.heroRuneConf)
        {
            if (runeConf.ability.Contains(abilityType))
            {
                // Runes whose current quality is -1 go to a separate list that is shown after all
                // the others.
                if (runeConf.GetCurrentQuality() == -1)
                {
                    UnHaveRuneList.Add(runeConf);
                }
                else
                {
                    RuneList.Add(runeConf);
                }
            }
        }

        // Sorts by current quality, then by the number of heroes in heroId, then by gid. The bool
        // passed to each Add sets that key's direction inside CompareChain.
        RuneList.Sort(new CompareChain< PBHeroRuneConf >(false)
            .Add<int>((item) =>
            {
                return item.GetCurrentQuality();
            }, true)
            .Add<int>((item) =>
            {
                //对应英雄数量
                return item.heroId.Count;
            }, false)
            .Add<int>((item) =>
            {
                return item.gid; 
            }, true));
        
        // These runes are ordered by their bonus for the selected ability type, then by gid.
        UnHaveRuneList.Sort(new CompareChain<PBHeroRuneConf>(false)
           .Add<int>((item) =>
           {
               return item.GetCurrentAddAtt(abilityType);
           }, true)
           .Add<int>((item) =>
           {
               return item.gid;
           }, true));
        // Appending keeps every rune with a quality ahead of every rune with quality -1, whatever
        // their sort keys.
        RuneList.AddRange(UnHaveRuneList);

        ArrayList runeGidList = new ArrayList();
        foreach(PBHeroRuneConf cfg in RuneList)
        {
            runeGidList.Add(cfg.gid);
        }

        listPopulator.InitTableView(runeGidList);
    }

    void Awake()
    {
        XDataRuneFrameWrapper xData = GetComponent<XDataRuneFrameWrapper>();
        if (xData != null)
        {
            enabled = xData.enabled;

            if (xData.listPopulator != null)
            {
                // An existing InfiniteListPopulator on the referenced object is reused. One is
                // added only when none is there.
                listPopulator = xData.listPopulator.gameObject.GetComponent<InfiniteListPopulator>();
                if (listPopulator == null)
                {
                    listPopulator = xData.listPopulator.gameObject.AddComponent<InfiniteListPopulator>();
                }
            }

            ToggleAtk = xData.ToggleAtk;
            ToggleDef = xData.ToggleDef;
            ToggleAp = xData.ToggleAp;
            ToggleMagicArmor = xData.ToggleMagicArmor;
            ToggleHp = xData.ToggleHp;


        }
    }

    void CloseUI()
    {
		// Closes this frame through the frame manager, using its RuneFrame id.
		App.Game.GUIFrameMgr.DeActive((int)LittleEmpire2.GameLogic.UI.GameFrameID.RuneFrame, false);
    }


}
