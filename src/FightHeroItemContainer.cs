/*
 * Fills a fixed set of hero slots from a list: each slot that has a hero is shown and gets
 * FightHeroItem.RefreshUI, and the rest are hidden. The container then toggles itself off and on.
 * Awake takes the slot array from XDataFightHeroItemContainer when one is present.
 */
using UnityEngine;
using System.Collections.Generic;
using LittleEmpire2.GameLogic.UI;
using config;
using view;

public class FightHeroItemContainer : MonoBehaviour
{
    public GameObject[] Items;

    /// <summary>
    /// Example: with 5 slots and 3 heroes, slots 0–2 show heroes and slots 3–4 are hidden; heroes
    /// beyond the slot count are not shown. Every slot must carry a FightHeroItem.
    /// </summary>
    void InitiateByData(object data)
    {
        List<PBViewHero> hero_list = (List<PBViewHero>)data;
        for (int i = 0; i < Items.Length; ++i)
        {
            if (i < hero_list.Count)
            {
                Items[i].SetActive(true);
                Items[i].GetComponent<FightHeroItem>().RefreshUI(hero_list[i]);
            }
            else
            {
                Items[i].SetActive(false);
            }
        }
        //强制立即刷新 
         gameObject.SetActive(false);
        gameObject.SetActive(true);
    }


    void Awake()
    {
        XDataFightHeroItemContainer config = GetComponent<XDataFightHeroItemContainer>();
        if (config != null)
        {
            enabled = config.enabled;
		
            Items = config.Items;
		
        }	
    }
}
