/*
 * Builds the picker list for altar slots. It makes one clone of the GOHero template for each altar
 * hero and one clone of GOSoul for each soul fragment, places each clone under its template's
 * parent, and records it in a map from the protobuf item to the clone. InitFrame runs the steps in
 * a fixed order: destroy old clones, build heroes, build souls, mark the items already placed in
 * HeroAltarFrame.DicPosAndItem, then write the count label. Awake may replace the inspector
 * references with those held by an XDataHeroAltarChooseFrameWrapper on the same object.
 */
using System;
using config;
using UnityEngine;
using view;
using System.Collections.Generic;
using ProtoBuf;
using LittleEmpire2;
using LittleEmpire2.UnityEx;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI.Utils;
using System.Linq;
using LittleEmpire2.GameLogic.UI;

public class HeroAltarChooseFrameWrapper : MonoBehaviour
{
    public UILabel LabelChooseNumber;
    public UIGrid GridHero;
    public UIGrid GridSoul;

    //保证这两个对应好，其余的不要修改
    public GameObject GOHero;
    public GameObject GOSoul;

    /// <summary>
    /// Keys are the hero and fragment objects taken from HeroAltarFrame. Dictionary.Add throws on a
    /// repeated key, so this map has to be emptied before the lists are rebuilt.
    /// </summary>
    Dictionary<IExtensible,GameObject> extObjDictionary = new Dictionary<IExtensible, GameObject>();

	// Use this for initialization
    void Start()
    {

    }
	
	// Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Destroys every clone the two Init methods made. The templates themselves are never put in
    /// the map, so they survive.
    /// </summary>
    void ClearAllItems()
    {
        extObjDictionary.Values.ToList().ForEach(elem =>
        {
            Destroy(elem);
        });

        extObjDictionary.Clear();
    }

    void InitHeroList()
    {
        List<PBViewHero> herolist = HeroAltarFrame.Instance.GetAltarHeroList();
        // Sorts the list returned by HeroAltarFrame in place before any clone is made.
        herolist.Sort(DefaultHeroComparison);
        for (int i = 0; i < herolist.Count; i++)//设置hero的tagui
        {
            var elem = herolist[i];
            // Each clone is activated and parented beside the template, then its local transform
            // is reset by ResetLocalTRS.
            GameObject objHeroIcon = Instantiate(GOHero);
            objHeroIcon.SetActive(true);
            objHeroIcon.transform.parent = GOHero.transform.parent;
            objHeroIcon.transform.ResetLocalTRS();
            extObjDictionary.Add(elem,objHeroIcon);
            HeroChooseItem heroItem = objHeroIcon.GetComponent<HeroChooseItem>();
            heroItem.type = HeroChooseItem.TypeForAltarHero;
            heroItem.InitHeroChooseItem(elem);
        }

        // repositionNow asks the grid to lay out its new children on its next update. The scroll
        // view is expected on the grid's parent and is moved back to its start position.
        this.GridHero.repositionNow = true;
        UIScrollView svHero = GridHero.transform.parent.gameObject.GetComponent<UIScrollView>();
        svHero.ResetPosition();
    }

    /// <summary>
    /// Returns -1 to put hero1 first, ranking by higher quality, then lower upgrade, then higher
    /// gid. For example, quality 5 against quality 3 matches none of the three conditions and gives
    /// -1, so the quality-5 hero comes first.
    /// </summary>
    int DefaultHeroComparison(PBViewHero hero1, PBViewHero hero2)
    {
        var hero1conf = App.Game.ConfigureMgr.GetWarriorConf(hero1.gid);
        var hero2conf = App.Game.ConfigureMgr.GetWarriorConf(hero2.gid);
        if (hero1 == hero2)
            return 0;
        return (hero1conf.quality < hero2conf.quality ||
            (hero1conf.quality == hero2conf.quality && hero1.upgrade > hero2.upgrade) ||
            (hero1conf.quality == hero2conf.quality && hero1.upgrade == hero2.upgrade && hero1.gid < hero2.gid)) ? 1 : -1;
    }

    /// <summary>
    /// Ranks lower quality first, then the larger count, then the higher gid. For example, two
    /// quality-2 fragments with counts 4 and 9 put the 9 first, because soul1.count &lt;
    /// soul2.count returns 1.
    /// </summary>
    int DefaultSoulComparison(PBViewSoulFragment soul1, PBViewSoulFragment soul2)
    {
        var soul1conf = App.Game.ConfigureMgr.GetSoulConf(soul1.gid);
        var soul2conf = App.Game.ConfigureMgr.GetSoulConf(soul2.gid);
        // A fragment without config compares equal to everything, so its position after sorting is
        // not fixed.
        if (soul1conf == null || soul2conf == null)
            return 0;
        if (soul1 == soul2)
            return 0;
        return (soul1conf.quality > soul2conf.quality ||
            (soul1conf.quality == soul2conf.quality && soul1.count < soul2.count) ||
            (soul1conf.quality == soul2conf.quality && soul1.count == soul2.count && soul1.gid < soul2.gid)) ? 1 : -1;
    }

    void InitSoulList()
    {
        List<PBViewSoulFragment> soullist = HeroAltarFrame.Instance.GetAltarSoulList();
        soullist.Sort(DefaultSoulComparison);
        for (int i = 0; i < soullist.Count; i++)
        {
            var elem = soullist[i];
            GameObject objHeroIcon = Instantiate(GOSoul);
            objHeroIcon.SetActive(true);
            objHeroIcon.transform.parent = GOSoul.transform.parent;
            objHeroIcon.transform.ResetLocalTRS();

            extObjDictionary.Add(elem, objHeroIcon);
            HeroChooseItem heroItem = objHeroIcon.GetComponent<HeroChooseItem>();
            heroItem.type = HeroChooseItem.TypeForAltarSoul;
            heroItem.InitHeroChooseItem(soullist[i]);
            // Fragments also show their held count beside the icon.
            heroItem.SoulNumberSet(elem.gid, elem.count);
        }

        this.GridSoul.repositionNow = true;
        UIScrollView svSoul = GridSoul.transform.parent.gameObject.GetComponent<UIScrollView>();
        svSoul.ResetPosition();
    }

    /// <summary>
    /// Marks a clone as selected exactly when its item is one of the values in DicPosAndItem. Each
    /// check scans that whole dictionary.
    /// </summary>
    void SetSelected()
    {
        var dictAltarHeros = HeroAltarFrame.Instance.DicPosAndItem;
        foreach (var kv in extObjDictionary)
        {
            var keyObj = kv.Key;
            var valueObj = kv.Value;
            HeroChooseItem heroItem = valueObj.GetComponent<HeroChooseItem>();

            heroItem.SetSelected( dictAltarHeros.ContainsValue(keyObj) );
        }
    }

    void SetSelectedNumber()
    {
        var dictAltarHeros = HeroAltarFrame.Instance.DicPosAndItem;
        int selectCount = dictAltarHeros.Count;
        // The label shows the placed count over the slot limit. With two entries in DicPosAndItem
        // it reads "2/" followed by MaxUIPosition.
        this.LabelChooseNumber.text = selectCount.ToString() + "/" + HeroAltarFrame.MaxUIPosition.ToString();
    }

    void InitFrame()
    {
        ClearAllItems();
        InitHeroList();
        InitSoulList();
        SetSelected();
        SetSelectedNumber();
    }

    void Awake()
    {
        // When the XData component is absent, the inspector references stay as they are.
        XDataHeroAltarChooseFrameWrapper wrapper = GetComponent<XDataHeroAltarChooseFrameWrapper>();

        if (wrapper != null)
        {
            this.enabled = wrapper.enabled;
            LabelChooseNumber = wrapper.LabelChooseNumber;
            GridHero = wrapper.GridHero;
            GridSoul = wrapper.GridSoul;

            GOHero = wrapper.GOHero;
            GOSoul = wrapper.GOSoul;
        }
    }
}
