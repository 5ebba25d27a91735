/*
 * Drives a hero selection list and its header. Awake copies the UI references from a sibling
 * XDataHeroChooseFrameWrapper when one exists. SetTitle picks the title text from the
 * HeroChooseFrame open type, and SetHeroCount shows how many heroes the user owns.
 * AddHeroChooseObjs clones a template item into the grid per hero and records it in HeroObjs.
 * ClearHeroChooseObjs destroys every recorded item and empties the map, so one call to it should
 * come before the list is rebuilt.
 */
using UnityEngine;
using System.Collections.Generic;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.DataSystem;
using view;

public class HeroChooseFrameWrapper : MonoBehaviour {
    /// <summary>
    /// Maps each listed hero to its cloned item, so the items can be destroyed later by
    /// ClearHeroChooseObjs.
    /// </summary>
    public Dictionary<view.PBViewHero, GameObject> HeroObjs = new Dictionary<view.PBViewHero, GameObject>();
    
    void Start()
    {
        

        
    }

    void Update()
    {
    }

    private void SetTitle()
    {
        // The hero-reset mode shows text_712 and every other open type shows text_392.
        if (LittleEmpire2.GameLogic.UI.HeroChooseFrame.Instance.OpenType == LittleEmpire2.GameLogic.UI.HeroChooseFrame.TypeForHeroReset)
        {
            this.LabelFrameTitle.text = LittleEmpire2.MultilanguageMgr.GetMutiText("text_712");
        }
        else
        {
            this.LabelFrameTitle.text = LittleEmpire2.MultilanguageMgr.GetMutiText("text_392");
        }
     }

    private void SetHeroCount()
    {
        // The 40 is always overwritten two lines below.
        int heroCount = 40;
        // The "as" cast yields null if data system DS_USER is not a DataSysUser, and the next line
        // then throws.
        DataSysUser vDataUser = (LittleEmpire2.App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER)) as DataSysUser;
        heroCount = vDataUser.ViewUser.heroes.Count;
        this.HeroCount.text = "" + heroCount;
    }

    private void ClearHeroChooseObjs()
    {
        if (HeroObjs.Count != 0)
        {
            foreach (var i in HeroObjs.Values)
            {
                Destroy(i);
            }
        }
        // Destroy only takes effect at the end of the frame, so the map is cleared now and the
        // destroyed items are no longer referenced.
        HeroObjs.Clear();
    }

    private void AddHeroChooseObjs(PBViewHero Info)
    {
        // The template is cloned and then activated, so the template object itself can stay
        // inactive in the scene.
        GameObject Item = Instantiate(HeroChooseItem);
        Item.SetActive(true);
        Item.transform.parent = Grid.transform;
        Item.transform.localPosition = Vector3.zero;
        Item.transform.localScale = Vector3.one ;
        // The hero is handed to whichever component on the clone defines InitHeroChooseItem.
        Item.SendMessage("InitHeroChooseItem", Info);
        UIGrid gridCom = Grid.GetComponent<UIGrid>();
        // Asks the NGUI grid to lay out its children again, so the new item gets its place on the
        // grid's next update.
        gridCom.repositionNow = true;
        // Dictionary.Add throws ArgumentException if the same hero is added twice before the map
        // is cleared.
        HeroObjs.Add (Info,Item);
        // The scroll view must sit on the Grid's parent; it is scrolled back to its start after
        // each added item.
        UIScrollView scrollCom = Grid.transform.parent.gameObject.GetComponent<UIScrollView>();
        scrollCom.ResetPosition();
    }
 
    void Awake()
    {
        XDataHeroChooseFrameWrapper d = GetComponent<XDataHeroChooseFrameWrapper>();
        if (d != null)
        {
            this.enabled = d.enabled;
            this.Grid = d.Grid;
            this.HeroChooseItem = d.HeroChooseItem;
            this.HeroCount = d.HeroCount;
            this.LabelFrameTitle = d.LabelFrameTitle;
            this.GoCollect = d.GoCollect;
        }
    }
    // XInspector
    public GameObject Grid;
    public GameObject HeroChooseItem;
    public UILabel HeroCount;
    public UILabel LabelFrameTitle;
    public GameObject GoCollect;

    
}
