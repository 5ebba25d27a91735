/*
 * Drives the six-slot altar panel. Slots 0 to 5 are the objects GOHero0 to GOHero5, collected into
 * objList in Awake. Slot i pairs with closeButtons[i] and with key i in HeroAltarFrame's
 * DicPosAndItem (the placed hero or fragment) and DicPosAndNumber (how many are placed).
 * ManualSelectedAltar, QuickCloseHero and AutoSelectAltar each clear every slot with
 * ResetSacrificeUI and then redraw from those two dictionaries. A separate reset slot shows one
 * hero and its cost, and two particle groups are stopped in Start and restarted on demand.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using view;
using LittleEmpire2;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.Utils;
using LittleEmpire2.GameLogic.DataSystem;
using ProtoBuf;
using LittleEmpire2.UnityEx;

public class HeroAltarFrameWrapper : MonoBehaviour
{
    /// <summary>
    /// Number of sacrifice slots. ResetSacrificeUI and AutoSelectAltar assume objList holds at
    /// least this many.
    /// </summary>
    const int maxCount = 6;
    public UILabel LabelResetCost;

    public GameObject GOHero0;
    public GameObject GOHero1;
    public GameObject GOHero2;
    public GameObject GOHero3;
    public GameObject GOHero4;
    public GameObject GOHero5;

    public GameObject GOHeroReset;

    public GameObject effect;
    public GameObject effectXianJi;

    /// <summary>
    /// Indexed like the slots. A button is shown while its slot holds an item.
    /// </summary>
    public GameObject[] closeButtons;
    ParticleSystem[] particleSystem;
    ParticleSystem[] particleSystemXianJi;

    public GameObject Tab1;
    public GameObject Tab2;

    /// <summary>
    /// Filled in Awake in slot order, so the list index and the slot index agree.
    /// </summary>
    List<GameObject> objList = new List<GameObject>();

    void Awake()
    {
        XDataHeroAltarFrameWrapper wrapper = GetComponent<XDataHeroAltarFrameWrapper>();

        if (wrapper != null)
        {
            this.enabled = wrapper.enabled;
            LabelResetCost = wrapper.LabelResetCost;

            GOHero0 = wrapper.GOHero0;
            GOHero1 = wrapper.GOHero1;
            GOHero2 = wrapper.GOHero2;
            GOHero3 = wrapper.GOHero3;
            GOHero4 = wrapper.GOHero4;
            GOHero5 = wrapper.GOHero5;

            GOHeroReset = wrapper.GOHeroReset;

            effect = wrapper.effect;
            effectXianJi = wrapper.effectXianJi;

            closeButtons = wrapper.closeButtons;

            Tab1 = wrapper.Tab1;
            Tab2 = wrapper.Tab2;
        }

        // The slots are added after the XData copy, so the list holds the final references. Every
        // slot gets the same click handler.
        objList.Add(GOHero0);
        objList.Add(GOHero1);
        objList.Add(GOHero2);
        objList.Add(GOHero3);
        objList.Add(GOHero4);
        objList.Add(GOHero5);
        objList.ForEach(elem =>
        {
            UIEventListener.Get(elem).onClick = OnIconClick;
        });

        UIEventListener.Get(GOHeroReset).onClick = OnResetIconClick;
    }

	// Use this for initialization
    void Start()
    {
        //初始化祭坛格子
        for (int i = 0; i < closeButtons.Length; i++)
        {
            // All slots start out empty, so every close button begins hidden.
            closeButtons[i].SetActive(false);
        }
        //初始化粒子
        particleSystem = effect.GetComponentsInChildren<ParticleSystem>();
        for (int i = 0; i < particleSystem.Length; i++)
        {
            particleSystem[i].Stop();
        }
        //风陷粒子
        particleSystemXianJi = effectXianJi.GetComponentsInChildren<ParticleSystem>();
        for (int i = 0; i < particleSystemXianJi.Length; i++)
        {
            particleSystemXianJi[i].Stop();
        }
    }

    /// <summary>
    /// Removes the slot from both dictionaries together so their keys stay in step, then redraws
    /// all slots. Remove on a missing key does nothing.
    /// </summary>
    void QuickCloseHero(int index)
    {
        HeroAltarFrame.Instance.DicPosAndItem.Remove(index);
        HeroAltarFrame.Instance.DicPosAndNumber.Remove(index);

        ManualSelectedAltar();
    }

    void OnResetIconClick(GameObject goReset)
    {
        // When no hero passes HeroChooseFrame's reset test, a toast is shown and no frame opens.
        bool bHasSatisfyResetHero = HeroChooseFrame.Instance.HasSatisfyResetHero();
        if (bHasSatisfyResetHero)
        {
            HeroChooseFrame.Instance.OpenType = HeroChooseFrame.TypeForHeroReset;
            App.Game.GUIFrameMgr.Active((int)GameFrameID.HeroChooseFrame);
        }
        else
        {
            UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_749"));
        }
    }

    /// <summary>
    /// The clicked slot is not used, so any slot opens the same chooser. When there are no altar
    /// heroes and no altar fragments, a toast is shown instead.
    /// </summary>
    void OnIconClick(GameObject go)
    {
        List<PBViewHero> listAltarHero = HeroAltarFrame.Instance.GetAltarHeroList();
        List<PBViewSoulFragment> listAltarSoul = HeroAltarFrame.Instance.GetAltarSoulList();

        bool bIsNothing = (listAltarHero.Count == 0 && listAltarSoul.Count == 0);

        if (bIsNothing)
        {
            UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_750"));
        }
        else
        {
            HeroAltarChooseFrame.Instance.ShowFrame();
        }
    }
    
    void ShowMysteryShop()
    {
        LaterShowMysteryShop();
    }

    void LaterShowMysteryShop()
    {
        MysteryShopFrame.Instance.ClearDataMask();
        MysteryShopFrame.Instance.ShowMysteryShopFrame();
    }

    void SetFrameIconVisible(GameObject slotObject, bool visible)
    {
        // Looks the child up by name, so the slot object needs a child called spriteFrameIcon.
        // SetPlusIconVisible likewise needs a child called spritePlus.
        Transform transIcon = slotObject.transform.FindChild("spriteFrameIcon");
        transIcon.gameObject.SetActive(visible);
    }

    void SetPlusIconVisible(GameObject slotObject, bool visible)
    {
        Transform transIcon = slotObject.transform.FindChild("spritePlus");
        transIcon.gameObject.SetActive(visible);
    }

    /// <summary>
    /// Shows one placed item in slot index, which must be valid for both closeButtons and objList.
    /// The reward carries the gid as its type. A fragment also carries the count and shows it as
    /// text with the soul flag, while a hero clears the number text.
    /// </summary>
    void SetSingleItem(int index, IExtensible pbItem, int count)
    {
        closeButtons[index].SetActive(true);
        var objHero = objList[index];

        SetPlusIconVisible(objHero, false);
        SetFrameIconVisible(objHero, true);
        var lotteryItem = objHero.GetComponent<LotteryItem>();

        PBViewReward reward = new PBViewReward();
        if (pbItem is PBViewHero)
        {
            reward.type = (pbItem as PBViewHero).gid;
        }
        else if (pbItem is PBViewSoulFragment)
        {
            reward.type = (pbItem as PBViewSoulFragment).gid;
            reward.count = count;
        }

        lotteryItem.RefreshRewardItem(reward);

        if (pbItem is PBViewSoulFragment)
        {
            lotteryItem.IconSoulFlag.gameObject.SetActive(true);
            lotteryItem.NumText.text = count.ToString() ;
        }
        else if (pbItem is PBViewHero)
        {
            lotteryItem.NumText.text = String.Empty;
        }

    }

    void PlayEffect()
    {
        for (int i = 0; i < particleSystem.Length; i++)
        {
            // Simulate(0) rewinds each system to its start, so a repeated call replays the effect
            // from the beginning instead of continuing it.
            particleSystem[i].Simulate(0);
            particleSystem[i].Play();

        }
    }

    void PlayFengXianEffect()
    {
        for (int i = 0; i < particleSystemXianJi.Length; i++)
        {
            particleSystemXianJi[i].Simulate(0);
            particleSystemXianJi[i].Play();

        }
    }

    /// <summary>
    /// The argument only chooses between "0" and the value from HeroAltarFrame.GetResetCost;
    /// nothing else of the hero is read.
    /// </summary>
    void SetResetCost(PBViewHero pbHero)
    {
        if (pbHero == null)
        {
            this.LabelResetCost.text = "0";
            return;
        }

        this.LabelResetCost.text = HeroAltarFrame.Instance.GetResetCost().ToString();
    }

    void ClearResetHero()
    {
        ResetHeroItem(GOHeroReset);
        SetResetCost(null);
    }

    /// <summary>
    /// The slot is cleared first, so null leaves it empty. The cost label changes only for a
    /// non-null hero; ClearResetHero is the path that also zeroes the cost.
    /// </summary>
    void SetResetHero(PBViewHero pbHero)
    {
        ResetHeroItem(GOHeroReset);
        if (pbHero != null)
        {
            LotteryItem item = GOHeroReset.GetComponent<LotteryItem>();
            PBViewReward reward = new PBViewReward();
            reward.type = pbHero.gid;
            item.RefreshRewardItem(reward);
            item.NumText.text = String.Empty;
            SetPlusIconVisible(GOHeroReset, false);
            SetFrameIconVisible(GOHeroReset, true);
            SetResetCost(pbHero);
        }
    }

    /// <summary>
    /// Returns all six slots to the empty look. The dictionaries are not touched, so callers redraw
    /// from them afterwards.
    /// </summary>
    void ResetSacrificeUI()
    {
        for (int i = 0; i < closeButtons.Length; i++)
        {
            closeButtons[i].SetActive(false);
        }

        for (int i = 0; i < maxCount; i++)
        {
            var objHero = objList[i];
            ResetHeroItem(objHero);
            SetPlusIconVisible(objHero, true);
            SetFrameIconVisible(objHero, false);
        }
    }

    /// <summary>
    /// A slot without a LotteryItem is left unchanged. Otherwise its item data is cleared, and the
    /// icon and background are set to named sprites from the common atlas.
    /// </summary>
    void ResetHeroItem(GameObject go)
    {
        LotteryItem item = go.GetComponent<LotteryItem>();
        if (item != null)
        {
            item.ClearItemInfoForAltar();
            item.Icon.atlas = UIUtils.UICommonAtlas;
            item.Icon.spriteName = "icon_unlock";
            item.IconBackGound.atlas = UIUtils.UICommonAtlas;
            item.IconBackGound.spriteName = "button_frame";
            SetPlusIconVisible(go, true);
            SetFrameIconVisible(go, false);
        }
    }

    /// <summary>
    /// Collects auto-sacrifice candidates from everything the player owns. Heroes qualify at
    /// quality 3 or lower with upgrade 0, level 0 and Normal state; fragments qualify at quality 3
    /// or lower. The result is sorted by AutoComparison.
    /// </summary>
    List<IExtensible> GetAutoSelectedList()
    {
        List<IExtensible> finalList = new List<IExtensible>();
        var dataSysWarrior = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR) as DataSysWarrior;

        Dictionary<long, PBViewHero> heroList = dataSysWarrior.GetHeroDic();
        foreach (var elem in heroList.Values)
        {
            //品质1-3，升级等级为0
            var heroConf = App.Game.ConfigureMgr.GetWarriorConf(elem.gid);
            if (heroConf.quality <= 3 && elem.upgrade == 0 && elem.level == 0 && elem.heroState == (int)LBE.HeroState.Normal)
            {
                finalList.Add(elem);
            }
        }

        Dictionary<int, PBViewSoulFragment> soulList = dataSysWarrior.GetSoulDic();
        foreach (var elem in soulList.Values)
        {
            //品质为1-3
            var soulConf = App.Game.ConfigureMgr.GetSoulConf(elem.gid);
            if (soulConf.quality <= 3)
            {
                finalList.Add(elem);
            }
        }

        finalList.Sort(AutoComparison);
        return finalList;
    }

    /// <summary>
    /// Any item that is not a PBViewHero is read as a soul fragment.
    /// </summary>
    int GetQuality(IExtensible ext)
    {
        int quality = -1;
        if (ext is PBViewHero)
        {
            PBViewHero hero = ext as PBViewHero;
            var heroConf = App.Game.ConfigureMgr.GetWarriorConf(hero.gid);
            quality = heroConf.quality;
        }
        else
        {
            PBViewSoulFragment soul = ext as PBViewSoulFragment;
            var soulConf = App.Game.ConfigureMgr.GetSoulConf(soul.gid);
            quality = soulConf.quality;
        }
        return quality;
    }

    /// <summary>
    /// Puts lower quality first and, at equal quality, fragments before heroes. For example, a
    /// quality-2 hero, a quality-2 fragment and a quality-1 hero sort as the quality-1 hero, the
    /// fragment, then the quality-2 hero. Items equal on both keys return 0, and List.Sort is not
    /// stable, so their relative order is not fixed.
    /// </summary>
    int AutoComparison(IExtensible elem1, IExtensible elem2)
    {
        if (elem1 == elem2)
            return 0;

        int quality1 = GetQuality(elem1);
        int quality2 = GetQuality(elem2);
        int hero1 = elem1 is PBViewHero ? 1 : 0;
        int hero2 = elem2 is PBViewHero ? 1 : 0;
        if (quality1 < quality2)
            return -1;
        if (quality1 > quality2)
            return 1;
        if (hero1 > hero2)
            return 1;
        if (hero1 < hero2)
            return -1;
        return 0;
    }

    /// <summary>
    /// Redraws all slots from the current dictionaries. Every key in DicPosAndItem must also be in
    /// DicPosAndNumber, or the indexer throws.
    /// </summary>
    public void ManualSelectedAltar()
    {
        ResetSacrificeUI();
        foreach (var kv in HeroAltarFrame.Instance.DicPosAndItem)
        {
            SetSingleItem(kv.Key, kv.Value, HeroAltarFrame.Instance.DicPosAndNumber[kv.Key]);
        }
    }

    /// <summary>
    /// Sets the toggles so that Tab2 is the active tab.
    /// </summary>
    public void Tab2Show()
    {
        UIToggle toggle = Tab1.GetComponent<UIToggle>();
        toggle.value = false;
        toggle = Tab2.GetComponent<UIToggle>();
        toggle.value = true;
    }

    /// <summary>
    /// Replaces the current placement with an automatic one built from GetAutoSelectedList.
    /// </summary>
    void AutoSelectAltar()
    {
        ResetSacrificeUI();
        // Both dictionaries are emptied before filling, so the Add calls below cannot hit an
        // existing key. If there are no candidates, the altar is left empty and a toast is shown.
        HeroAltarFrame.Instance.DicPosAndItem.Clear();
        HeroAltarFrame.Instance.DicPosAndNumber.Clear();
        List<IExtensible> list = GetAutoSelectedList();
        if (list.Count == 0)
        {
            UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_750"));
            return ;
        }

        var dataSysUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;

        // Only the first six candidates, lowest ranked by AutoComparison, are placed, in slots 0
        // onward. For example, nine candidates fill slots 0 to 5.
        int count = Mathf.Min(list.Count, maxCount);
        for (int i = 0; i < count; i++)
        {
            var elem = list[i];
            if (elem is PBViewHero)
            {
                HeroAltarFrame.Instance.DicPosAndItem.Add(i, elem);
                HeroAltarFrame.Instance.DicPosAndNumber.Add(i, 1);
                SetSingleItem(i, list[i], 1);
            }
            else if (elem is PBViewSoulFragment)
            {
                var soul = elem as PBViewSoulFragment;

                // A fragment slot takes the player's held count for that gid, capped at
                // MaxSetSoulCount, while a hero always counts as 1.
                int subValue = Mathf.Min(HeroAltarFrame.MaxSetSoulCount, dataSysUser.GetSoulNumber(soul.gid));
                HeroAltarFrame.Instance.DicPosAndItem.Add(i, elem);
                HeroAltarFrame.Instance.DicPosAndNumber.Add(i, subValue);
                SetSingleItem(i, list[i], subValue);
            }

        }
    }
	
}
