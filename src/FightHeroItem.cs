/*
 * Drives one hero slot in the fight-preparation list. RefreshUI stores the PBViewHero and shows
 * its icon. It then uses FightHeroPrepareFrame.Instance.PrepareType to decide whether DeadMask
 * greys the slot out and whether the HP and energy bars appear. OnClick repeats the same per-mode
 * exclusion checks against the same lists, so a hero that RefreshUI masks also ignores clicks, and
 * a new mode needs matching branches in both. Both methods and RefreshSelectedMask rely on
 * viewHero, so RefreshUI must run before any click. Awake replaces inspector references with those
 * of an XDataFightHeroItem on the same object when one exists.
 */
using System;
using System.Linq;
using UnityEngine;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2;
using config;
using view;

public class FightHeroItem : MonoBehaviour
{
    //Lottery代替
    public LotteryItem HeroIcon;

    /// <summary>
    /// Active while the hero's id is in DataSysWarrior.CarryedHeros; recomputed at the end of
    /// RefreshUI and by RefreshSelectedMask.
    /// </summary>
    public GameObject SelectedMask;
    public ProgressBarView hpProgress;
    public ProgressBarView energyProgress;
    /// <summary>
    /// Greys the slot out when the current mode excludes the hero; depending on the mode, its child
    /// label gets a localized text or is cleared.
    /// </summary>
    public GameObject DeadMask;  //死亡的mask

    /// <summary>
    /// Hero from the last RefreshUI call; OnClick and RefreshSelectedMask read it, so they need
    /// RefreshUI to have run first.
    /// </summary>
    private PBViewHero viewHero;

    /// <summary>
    /// Branches are tried in order of PrepareType, and any mode without a branch falls to the final
    /// else, which hides the mask and both bars. Bars are shown only for living heroes in crusade
    /// and abyss. The selection mask is recomputed after the mode branches whatever the mode.
    /// </summary>
    public void RefreshUI(PBViewHero hero)
    {
        viewHero = hero;

        HeroIcon.RefreshItemByGid(viewHero.gid, 0, 0);
        DataSysWarrior warriorSys = App.Game.DataSysMgr.GetDataSys( DataSysID.DS_WARRIOR ) as DataSysWarrior;
        DataSysUser userSys = App.Game.DataSysMgr.GetDataSys( DataSysID.DS_USER ) as DataSysUser;

        ///征伐//
        if (FightHeroPrepareFrame.Instance.PrepareType == FightHeroPrepareFrame.EPrepareType.eCrusade)
        {
            // Crusade: dead heroes come from the user's crusade view and are matched by gid; a
            // dead hero gets the mask and no bars.
            PBViewCrusade crusade = userSys.ViewUser.crusade;
            if (crusade.deadHeros.Contains(viewHero.gid))
            {
                DeadMask.SetActive(true);
                hpProgress.gameObject.SetActive(false);
                energyProgress.gameObject.SetActive(false);
                
            }
            else
            {
                DeadMask.SetActive(false);
                hpProgress.gameObject.SetActive(true);
                energyProgress.gameObject.SetActive(true);

                // For a living hero, the saved HP and energy rates of the crusade run fill the
                // bars. With no record they fall back to full HP (1.0) and empty energy (0.0).
                PBViewCrusade.PBHero heroRecord = CrusadeFrame.GetInCrusadeHero(hero.gid);
                if (heroRecord != null)
                {
                    hpProgress.SetProgress(heroRecord.hpRate, 0);
                    energyProgress.SetProgress(heroRecord.energyRate, 0);
                }
                else
                {
                    hpProgress.SetProgress(1.0f, 0);
                    energyProgress.SetProgress(0.0f, 0);
                }
            }
            
        }
        ///深渊///
        else if (FightHeroPrepareFrame.Instance.PrepareType == FightHeroPrepareFrame.EPrepareType.eAbyss)
        {
            // Abyss: the instance comes from PrepareParam, so the frame must set it to a
            // PBViewUserAbyssInstance for this mode, or the cast fails.
            PBViewUserAbyssInstance crusade = (PBViewUserAbyssInstance)FightHeroPrepareFrame.Instance.PrepareParam;
            if (crusade.deadHero.Contains(viewHero.gid))
            {
                DeadMask.SetActive(true);
                hpProgress.gameObject.SetActive(false);
                energyProgress.gameObject.SetActive(false);

            }
            else
            {
                DeadMask.SetActive(false);
                hpProgress.gameObject.SetActive(true);
                energyProgress.gameObject.SetActive(true);

                DataSysAbyss aySys = (DataSysAbyss)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ABYSS);
                // Abyss rates come from DataSysAbyss instead of CrusadeFrame, but use the same
                // PBViewCrusade.PBHero record type and the same 1.0 / 0.0 fallback.
                PBViewCrusade.PBHero heroRecord = aySys.GetAbyssHeroData(hero.gid);
                if (heroRecord != null)
                {
                    hpProgress.SetProgress(heroRecord.hpRate, 0);
                    energyProgress.SetProgress(heroRecord.energyRate, 0);
                }
                else
                {
                    hpProgress.SetProgress(1.0f, 0);
                    energyProgress.SetProgress(0.0f, 0);
                }
            }
            
        }
        ///圣城防守///
        else if (FightHeroPrepareFrame.Instance.PrepareType == FightHeroPrepareFrame.EPrepareType.eCityDefense)
        {
            // City defense: a hero listed in busyHelpHeros is masked with the localized text
            // text_1769, and a null list counts as no busy heroes.
            if (null != userSys.ViewUser.busyHelpHeros && userSys.ViewUser.busyHelpHeros.Contains(hero.gid))
            {
                DeadMask.SetActive(true);
                if (DeadMask.activeSelf)
                {
                    // The text goes to the first UILabel found under DeadMask, which may be on the
                    // mask object itself.
                    DeadMask.GetComponentInChildren<UILabel>().text = MultilanguageMgr.GetMutiText(Multilanguage.str.text_1769);
                }
                hpProgress.gameObject.SetActive(false);
                energyProgress.gameObject.SetActive(false);
            }
            
        }
        ///跨服竞技场///
        else if (FightHeroPrepareFrame.Instance.PrepareType == FightHeroPrepareFrame.EPrepareType.eCrossArena || FightHeroPrepareFrame.Instance.PrepareType == FightHeroPrepareFrame.EPrepareType.eCrossArenaDef)
        {
            DataSysWarrior warrior = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR) as DataSysWarrior;
            // Cross arena, attack or defence: the check goes through FightHeroPrepareFrameWrapper
            // by hero id, not gid, and a masked hero gets an empty label.
            if (FightHeroPrepareFrameWrapper.IsCrossArenaContains(hero.id))
            {
                DeadMask.SetActive(true);
                if (DeadMask.activeSelf)
                {
                    DeadMask.GetComponentInChildren<UILabel>().text = string.Empty;
                }
                hpProgress.gameObject.SetActive(false);
                energyProgress.gameObject.SetActive(false);
            }
        }
        else if (FightHeroPrepareFrame.Instance.PrepareType == FightHeroPrepareFrame.EPrepareType.eHelpDefense)
        {
            DataSysWarrior warrior = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR) as DataSysWarrior;
            // Help defense: a hero already in the home layout's army is masked, and the bars stay
            // hidden in this mode in every case. The busyHelpHeros check below can only add the
            // mask, so either condition excludes the hero.
            DeadMask.SetActive(warrior.HomeLayout.myArmyData.Contains(hero.gid));
            if (DeadMask.activeSelf)
            {
                DeadMask.GetComponentInChildren<UILabel>().text = MultilanguageMgr.GetMutiText(Multilanguage.str.text_1769);
            }
            hpProgress.gameObject.SetActive(false);
            energyProgress.gameObject.SetActive(false);
            
            if(null != userSys.ViewUser.busyHelpHeros && userSys.ViewUser.busyHelpHeros.Contains(hero.gid))
            {
                DeadMask.SetActive(true);
                if (DeadMask.activeSelf)
                {
                    DeadMask.GetComponentInChildren<UILabel>().text = MultilanguageMgr.GetMutiText(Multilanguage.str.text_1769);
                }
                hpProgress.gameObject.SetActive(false);
                energyProgress.gameObject.SetActive(false);
            }
        }
        else if (FightHeroPrepareFrame.Instance.PrepareType == FightHeroPrepareFrame.EPrepareType.eChickenAttack)
        {
            DataSysChickenRun chickenSys = App.Game.DataSysMgr.GetDataSys( DataSysID.DS_CHICKEN_RUN ) as DataSysChickenRun;
            // Chicken attack: heroes already in the escort list are masked with an empty label.
            DeadMask.SetActive(chickenSys.EscortHeros.Contains(hero.gid));
            if (DeadMask.activeSelf)
            {
                DeadMask.GetComponentInChildren<UILabel>().text = string.Empty;
            }
            hpProgress.gameObject.SetActive(false);
            energyProgress.gameObject.SetActive(false);
        }
        else if (FightHeroPrepareFrame.Instance.PrepareType == FightHeroPrepareFrame.EPrepareType.eChickenDefence)
        {
            // Chicken defence: start unmasked, then mask if the hero is in the player's own escort
            // or in any escort item. A null chickenRunEscort, self or items counts as no match.
            DeadMask.SetActive(false);
            if (userSys.ViewUser.chickenRunEscort != null)
            {
                if ( userSys.ViewUser.chickenRunEscort.self != null && userSys.ViewUser.chickenRunEscort.self.heroIds.Contains(hero.gid))
                {
                    DeadMask.SetActive(true);
                }
                if (userSys.ViewUser.chickenRunEscort.items != null)
                {
                    foreach (var e in userSys.ViewUser.chickenRunEscort.items)
                    {
                        if (e.heroIds.Contains(hero.gid))
                        {
                            DeadMask.SetActive(true);
                            // One match is enough to mask the hero, so the scan stops.
                            break;
                        }
                    }
                }
            }
            if (DeadMask.activeSelf)
            {
                DeadMask.GetComponentInChildren<UILabel>().text = string.Empty;
            }
            hpProgress.gameObject.SetActive(false);
            energyProgress.gameObject.SetActive(false);
        }
        else
        {
            // Any other mode: nothing is masked and both bars are hidden.
            DeadMask.SetActive(false);
            hpProgress.gameObject.SetActive(false);
            energyProgress.gameObject.SetActive(false);
        }

        // Carried heroes are tracked by id, while most exclusion lists above are matched by gid.
        SelectedMask.SetActive(warriorSys.CarryedHeros.Contains(hero.id));
    }

    /// <summary>
    /// Returns silently when the current mode excludes the hero, reading the lists again at click
    /// time. A remaining hero then meets the five-hero cap before the click is forwarded.
    /// </summary>
    void OnClick()
    {
        if (FightHeroPrepareFrame.Instance.PrepareType == FightHeroPrepareFrame.EPrepareType.eCrusade)
        {
            DataSysUser userSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            PBViewCrusade crusade = userSys.ViewUser.crusade;
            if (crusade.deadHeros.Contains(viewHero.gid))
            {
                return;
            }
        }
        else if (FightHeroPrepareFrame.Instance.PrepareType == FightHeroPrepareFrame.EPrepareType.eAbyss)
        {
            // Same cast as in RefreshUI; PrepareParam must hold a PBViewUserAbyssInstance in abyss
            // mode.
            PBViewUserAbyssInstance crusade = (PBViewUserAbyssInstance)FightHeroPrepareFrame.Instance.PrepareParam;
            if (crusade.deadHero.Contains(viewHero.gid))
            {
                return;
            }
        }
        else if (FightHeroPrepareFrame.Instance.PrepareType == FightHeroPrepareFrame.EPrepareType.eCityDefense)
        {
            DataSysUser userSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            if (null != userSys.ViewUser.busyHelpHeros && userSys.ViewUser.busyHelpHeros.Contains(viewHero.gid))
            {
                return;
            }
        }
        else if (FightHeroPrepareFrame.Instance.PrepareType == FightHeroPrepareFrame.EPrepareType.eHelpDefense)
        {
            DataSysWarrior warrior = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR) as DataSysWarrior;
            // Either the army layout or the busy-help list alone is enough to block the click, the
            // same pair RefreshUI checks.
            if (warrior.HomeLayout.myArmyData.Contains(viewHero.gid))
            {
                return;
            }
            DataSysUser userSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            if (null != userSys.ViewUser.busyHelpHeros && userSys.ViewUser.busyHelpHeros.Contains(viewHero.gid))
            {
                return;
            }
        }
        else if (FightHeroPrepareFrame.Instance.PrepareType == FightHeroPrepareFrame.EPrepareType.eChickenAttack)
        {
            DataSysChickenRun chickenSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_CHICKEN_RUN) as DataSysChickenRun;
            if (chickenSys.EscortHeros.Contains(viewHero.gid))
            {
                return;
            }
        }
        else if (FightHeroPrepareFrame.Instance.PrepareType == FightHeroPrepareFrame.EPrepareType.eCrossArena || FightHeroPrepareFrame.Instance.PrepareType == FightHeroPrepareFrame.EPrepareType.eCrossArenaDef)
        {
            DataSysWarrior warrior = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR) as DataSysWarrior;
            if (FightHeroPrepareFrameWrapper.IsCrossArenaContains(viewHero.id))
            {
                return;
            }
        }
        else if (FightHeroPrepareFrame.Instance.PrepareType == FightHeroPrepareFrame.EPrepareType.eChickenDefence)
        {
            DataSysUser userSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            if (userSys.ViewUser.chickenRunEscort != null)
            {
                if (userSys.ViewUser.chickenRunEscort.self != null && userSys.ViewUser.chickenRunEscort.self.heroIds.Contains(viewHero.gid))
                {
                    return;
                }
                if (userSys.ViewUser.chickenRunEscort.items != null)
                {
                    foreach (var e in userSys.ViewUser.chickenRunEscort.items)
                    {
                        if (e.heroIds.Contains(viewHero.gid))
                        {
                            return;
                        }
                    }
                }
            }
        }
        DataSysWarrior warriorSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR) as DataSysWarrior;
        // Example: with 5 carried heroes and this id absent, a toast is shown and the click stops.
        // With 5 carried including this id, or with 4 carried, the click goes on.
        if (warriorSys.CarryedHeros.Count == 5 && !warriorSys.CarryedHeros.Contains(viewHero.id))
        {
            UICommon.ShowToast(MultilanguageMgr.GetMutiText(Multilanguage.str.hero_mebattle_max_hero_num), 0.0f);//"英雄数量已满",
            return;
        }
        
        // The stored PBViewHero is sent upward from this object under the name "ClickOnFightHero".
        App.Game.GUIFrameMgr.GUIMsgMgr.SendMsg(new GUISendUpwardsMsg(gameObject, "ClickOnFightHero", viewHero, SendMessageOptions.DontRequireReceiver));
    }

    /// <summary>
    /// Recomputes only the selection mask from CarryedHeros by id, leaving the dead mask and bars
    /// as they are; viewHero must already be set by RefreshUI.
    /// </summary>
    void RefreshSelectedMask()
    {
        DataSysWarrior warriorSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR) as DataSysWarrior;
        SelectedMask.SetActive(warriorSys.CarryedHeros.Contains(viewHero.id));
    }


    /// <summary>
    /// When an XDataFightHeroItem is on the same object, its enabled flag and references replace
    /// the inspector fields before any other method runs. For the icon and both bars, it finds the
    /// component on the referenced object or adds one, so these are non-null whenever the config
    /// references are. DeadMask and SelectedMask are copied as given.
    /// </summary>
    void Awake()
    {
        XDataFightHeroItem config = GetComponent<XDataFightHeroItem>();
        if (config != null)
        {
            enabled = config.enabled;
           	
	     if (config.HeroIcon != null)
             {
                 HeroIcon = config.HeroIcon.gameObject.GetComponent<LotteryItem>();
                 if (HeroIcon == null)
                 {
                     HeroIcon = config.HeroIcon.gameObject.AddComponent<LotteryItem>();
                 }
             }		
	
	     if (config.hpProgress != null)
             {
                 hpProgress = config.hpProgress.gameObject.GetComponent<ProgressBarView>();
                 if (hpProgress == null)
                 {
                     hpProgress = config.hpProgress.gameObject.AddComponent<ProgressBarView>();
                 }
             }		
	
	     if (config.energyProgress != null)
             {
                 energyProgress = config.energyProgress.gameObject.GetComponent<ProgressBarView>();
                 if (energyProgress == null)
                 {
                     energyProgress = config.energyProgress.gameObject.AddComponent<ProgressBarView>();
                 }
             }		
	
            DeadMask = config.DeadMask;
		
            SelectedMask = config.SelectedMask;
		
        }	
    }
}
