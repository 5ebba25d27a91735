/*
 * Runs a synthesis screen. It groups the player's fragments, scrolls and artifacts by the item
 * each can be combined into, shows the targets in a scrolling list, and hands the chosen target's
 * recipe data to an ArtifactCombiner. A breadcrumb stack (artGidStack, with one StackItem clone
 * per entry in stackGidToObjectDic) records the path from the item picked in the list down into
 * its sub-materials, and the top entry is the one the combiner shows. SynthesisArtifact sends the
 * request, and on a response the refresh methods run after moveToCenterTime to rebuild the data
 * and step the breadcrumb back. Static fields keep the selected gid, the quality filter and a
 * cached breadcrumb across InitUI calls and across instances.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Linq;

using LittleEmpire2;
using LittleEmpire2.Base.InfiniteList;

using LittleEmpire2.Base;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.Base.Sound;
using LittleEmpire2.GameLogic.HttpMsgHandle;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.Base.Util;
using ProtoBuf;
using config;
using view;

public class ArtifactSynthesisFrameWrapper: MonoBehaviour
{
    /// <summary>
    /// Row index of the selected gid in the left list. It is static, so it survives between InitUI
    /// calls, and it falls back to 0 when the selected gid is not listed.
    /// </summary>
    static int currentCombineIndex = 0;
    /// <summary>
    /// Gid shown in the combiner and sent with the synthesis request. A value of 0 means nothing is
    /// selected, and InitUI then picks the first listed item.
    /// </summary>
    public static int currentCombineGid = 0;
    /// <summary>
    /// Quality filter for the left list. 0 shows every quality, 4 shows quality 4 and above, and
    /// any other value shows only that exact quality.
    /// </summary>
    public static int currentQualityFilter = 0;
	
    public UIGrid ArtifactGrid;
    public GameObject ArtifactItem;
    public GameObject ArtifactCombineItem;
    public Transform ArtifactPanel;
    public Transform CombinePanel;
    public GameObject CenterTex;
    public BoxCollider CombineButtonCollider;
	public BoxCollider InfoCollider;
	public BoxCollider[] QualityFilterColliders;
	
    // 翻页箭头.
    public GameObject arrowUp0;
    public GameObject arrowDown0;
    public GameObject arrowUp1;
    public GameObject arrowDown1;
	
	public GameObject effect;
	public ArtifactCombiner combiner;
    
    public GameObject StackParent;
    public GameObject StackItem;
    public GameObject[] QualityHighlightMarks;
    /// <summary>
    /// Holds the breadcrumb in reversed order while the UI is rebuilt, so the root gid sits on top.
    /// </summary>
    public static Stack<int> cachedGidStack = new Stack<int>();
    
    /// <summary>
    /// Pops the breadcrumb into the cache, which reverses it. For example, a stack of C over B over
    /// A (A pushed first) becomes a cache with A on top, then B, then C.
    /// </summary>
    public void CacheGidStack()
    {
        cachedGidStack.Clear();
        while(artGidStack.Count > 0)
        {
            cachedGidStack.Push(artGidStack.Pop());
        }
    }
    /// <summary>
    /// Pops the cache root-first and re-adds each gid, which rebuilds the original order.
    /// currentCombineGid ends on the deepest entry. AddStackItem skips gids already present, so a
    /// root that InitUI has already selected is not added twice.
    /// </summary>
    public void RestoreStack()
    {
        while(cachedGidStack.Count > 0)
        {
            currentCombineGid = cachedGidStack.Pop();
			AddStackItem(currentCombineGid);
        }
        cachedGidStack.Clear();
    }
    /// <summary>
    /// Horizontal spacing between breadcrumb items. Item n (0-based) is placed at x = 104 * n, so
    /// the third item sits at x = 208.
    /// </summary>
    int StackItemDistance = 104;
    
    /// <summary>
    /// Pops breadcrumb entries until gid is on top, then shows that gid in the combiner. The gid is
    /// expected to be in the stack. If it is already on top, nothing is refreshed.
    /// </summary>
    public void ChooseStackItem(int gid)
    {
        int currentGid = artGidStack.Peek();
        if(currentGid == gid)
        {
            return;
        }
        // Each RemoveOneStackItem call also destroys that entry's breadcrumb object, so the stack
        // and the visuals stay in step.
        while(currentGid != gid && artGidStack.Count > 0)
        {
            RemoveOneStackItem();
           currentGid = artGidStack.Peek();
            if(currentGid == gid)
            {
                break;
            }
        }
       
        currentCombineGid = currentGid;
        RefreshCombine(currentGid);
        RefreshSelectMark(currentGid);
        
    
    }
    
    /// <summary>
    /// Same unwinding as ChooseStackItem, but the combiner and the marks are refreshed even when
    /// gid is already on top. The post-synthesis paths rely on this because the top entry's
    /// material data has just changed.
    /// </summary>
    public void ForceChooseStackItem(int gid)
    {
        int currentGid = artGidStack.Peek();
        while(currentGid != gid && artGidStack.Count > 0)
        {
            RemoveOneStackItem();
           currentGid = artGidStack.Peek();
            if(currentGid == gid)
            {
                break;
            }
        }
       
        currentCombineGid = currentGid;
        RefreshCombine(currentGid);
        RefreshSelectMark(currentGid);
    }
    
    /// <summary>
    /// Pushes gid as a new breadcrumb level and makes it current. Duplicates are ignored, which is
    /// needed because stackGidToObjectDic is keyed by gid and Dictionary.Add throws on a repeated
    /// key.
    /// </summary>
    public void AddStackItem(int gid)
    {
        if(!artGidStack.Contains(gid))
        {
            artGidStack.Push(gid);
            
            GameObject stackItem = GameObject.Instantiate(StackItem);
            // Every item except the first shows its "Arrow" child; the first item has no
            // predecessor.
            if(stackGidToObjectDic.Count > 0)
            {
                Transform arrow = stackItem.transform.FindChild("Arrow");
                arrow.gameObject.SetActive(true);
            }
            stackItem.SetActive(true);
            stackItem.transform.parent = StackParent.transform;
            stackItem.transform.localScale = Vector3.one;
            // The count is read before the Add below, so the new item lands one slot to the right
            // of the last one.
            stackItem.transform.localPosition = new Vector3(StackItemDistance * stackGidToObjectDic.Count, 0, 0);
            stackItem.GetComponent<LotteryItem>().RefreshItemByGid(gid, 0, 0);
            stackItem.GetComponent<QuickIntMessage>().param = gid;
            stackGidToObjectDic.Add(gid,stackItem);
            // The combiner always shows the newest breadcrumb entry.
            RefreshCombine(gid);
            RefreshSelectMark(gid);
    
        }
        
    }

    /// <summary>
    /// Highlights only the breadcrumb item whose key equals gid and clears the highlight on all
    /// others.
    /// </summary>
    public void RefreshSelectMark(int gid)
    {
        foreach(int gidKey in stackGidToObjectDic.Keys)
        {
            stackGidToObjectDic[gidKey].GetComponent<LotteryItem>().Select(gidKey==gid);
        }
    }
    
    
     /// <summary>
     /// Removes the top breadcrumb entry and destroys its object. The stack must not be empty.
     /// </summary>
     public void RemoveOneStackItem()
    {
        int currentGid = artGidStack.Pop();
        GameObject.Destroy(stackGidToObjectDic[currentGid]);
        stackGidToObjectDic.Remove(currentGid);
    }
    /// <summary>
    /// Steps back one breadcrumb level but never removes the root. For example, with entries B over
    /// A it pops B and redisplays A; with only A it does nothing.
    /// </summary>
    public void TryPopOneStackItem()
    {
        if(artGidStack.Count <= 1)
            return;
        RemoveOneStackItem();
        ForceChooseStackItem(artGidStack.Peek());
    }
	
	/// <summary>
	/// Gids of the breadcrumb path, with the root at the bottom. Awake may replace this with the
	/// stack held by XDataArtifactSynthesisFrameWrapper.
	/// </summary>
	public Stack<int> artGidStack = new Stack<int>();
	/// <summary>
	/// Breadcrumb GameObject per gid, kept in sync with artGidStack by every push and pop.
	/// </summary>
	private Dictionary<int,GameObject> stackGidToObjectDic = new Dictionary<int,GameObject>();
				
    /// <summary>
    /// Empties the breadcrumb and destroys every visual item.
    /// </summary>
    public void ClearStack()
    {
        artGidStack.Clear();
        foreach(int gidKey in stackGidToObjectDic.Keys)
        {
           GameObject.Destroy(stackGidToObjectDic[gidKey]);
        }
        stackGidToObjectDic.Clear();
    }
	/// <summary>
	/// Filled in Start. PlayEffect must not run before Start has set it.
	/// </summary>
	private ParticleSystem[] particleSystem;

	/// <summary>
	/// Simulate(0) resets each particle system to its start before Play, so a repeated synthesis
	/// replays the effect from the beginning.
	/// </summary>
	public void PlayEffect() {
        for(int i=0;i<particleSystem.Length;i++)
        {
            particleSystem[i].Simulate(0.0f);
            particleSystem[i].Play();
        }
    }

    /// <summary>
    /// A parameterless wrapper, so InitUI can be scheduled by name through Invoke.
    /// </summary>
    private void RefreshUIData()
    {
        InitUI();
    }
	
    public void ShowInfo() {

		// The localized text holds literal backslash-n pairs, which are turned into real line
		// breaks here.
		string content = MultilanguageMgr.GetMutiText ("text_1112").Replace ("\\n","\n");
        DescriptionDialogFrame.Instance.ShowDescriptionDialog(content,string.Empty);
	}
    
    /// <summary>
    /// Rebuilds every piece of synthesis data and the left list from the current user data. It then
    /// reselects the current gid and restores the cached breadcrumb on top of it.
    /// </summary>
    private void InitUI()
    {
        currentCombineIndex = 0;
        artGidStack.Clear();
        // init list and grid
        artListPopulator = ArtifactGrid.gameObject.transform.parent.gameObject.GetComponent<InfiniteListPopulator>();
                  
		// All ownership data (fragments, scrolls, artifacts) is read from the user data system
		// below.
		DataSysUser dataSysUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
		
        combineDic.Clear();
        artSynComponentList.Clear();
        indexToGidDic.Clear();
        
        // Targets in these two lists are always listed, even when the player owns none of their
        // materials (see canRecombineList below).
        List<int> canCombineArtGidList = App.Game.ConfigureMgr.GetCanLootArtifactByLevel(PBArtifactConf.PBArtifactType.ARTIFACT,dataSysUser.ViewUser.level);
        List<int> canCombineScrollGidList = App.Game.ConfigureMgr.GetCanLootArtifactByLevel(PBArtifactConf.PBArtifactType.SCROLL,1000);
        
        // The a - b comparison sorts gids in ascending order.
        canCombineArtGidList.Sort(delegate(int a, int b)
        {
            return a - b;
        });
        canCombineScrollGidList.Sort(delegate(int a, int b)
        { 
            return a - b;
        });
        
         List<int> canRecombineList = new List<int>();
         canRecombineList.AddRange(canCombineArtGidList);
         canRecombineList.AddRange(canCombineScrollGidList);
            
        // The full set of targets. Each target gets an empty material list first, so every
        // configured target has an entry even when nothing is owned.
        List<int> allSynSCrollOrArtList = new List<int>();
        allSynSCrollOrArtList.AddRange(App.Game.ConfigureMgr.GetCanLootArtifactByLevel(PBArtifactConf.PBArtifactType.ARTIFACT,10000));
        allSynSCrollOrArtList.AddRange(App.Game.ConfigureMgr.GetCanLootArtifactByLevel(PBArtifactConf.PBArtifactType.SCROLL,10000));
        allSynSCrollOrArtList.AddRange(App.Game.ConfigureMgr.GetCanLootScrollByLevel(10000));
        allSynSCrollOrArtList.Sort(delegate(int a, int b)
        {
            return a - b;
        });
        // Collects the gids of targets for which at least one owned scroll was matched to a recipe
        // slot.
        List<int> canCombineArtIndex = new List<int>();
        foreach(int synGid in allSynSCrollOrArtList)
        {
            artSynComponentList.Add(new KeyValuePair<int, List<IExtensible>>(synGid,new List<IExtensible>()));
        }
        
        // First pass: fragments whose target is a scroll with a scroll config are added to that
        // scroll's material list.
        foreach(PBViewArtifactFragment fragment in dataSysUser.ViewUser.heroArtFragments)
        {
            // Fragments with a count of zero are skipped here and in the later passes.
            if (fragment.count == 0) {
                continue;
            }
            
            int synGid = 0;
                        
            PBArtifactFragmentConf fragmentConf = App.Game.ConfigureMgr.GetArtifactFragmentConf(fragment.gid);
            PBScrollConf scrollConf = App.Game.ConfigureMgr.GetScrollConf(fragmentConf.synthesisArtifactGid);
            
            
            if(fragmentConf == null || scrollConf == null || !((GlobalType)fragmentConf.synthesisArtifactGid).IsScroll())
            {
                continue;
            }
            else
            {
                synGid = fragmentConf.synthesisArtifactGid;
            }
            // A target missing from the full list gets a new entry, so no owned fragment is
            // dropped.
            List<IExtensible> iList = GetArtComponentList(synGid);
            
            if(iList == null)
            {
                iList = new List<IExtensible>();
                artSynComponentList.Add(new KeyValuePair<int,List<IExtensible>>(synGid,iList));
            }
            iList.Add(fragment);
        }
        
        // Second pass: fragments whose target's artifact config has the ARTIFACT type are added to
        // that target's list.
        foreach(PBViewArtifactFragment fragment in dataSysUser.ViewUser.heroArtFragments)
        {
            if(fragment.count == 0)
            {
                continue;
            }
            PBArtifactFragmentConf fragmentConf = App.Game.ConfigureMgr.GetArtifactFragmentConf(fragment.gid);
            
            
            if (fragmentConf == null) {
                continue;
            }
            
            PBArtifactConf artifactConf = App.Game.ConfigureMgr.GetArtifactConf(fragmentConf.synthesisArtifactGid);
            if (artifactConf == null) {
                continue;
            }
            
            if(artifactConf.type != (int)PBArtifactConf.PBArtifactType.ARTIFACT)
            {
                continue;
            }
            
            int synGid = fragmentConf.synthesisArtifactGid;
            List<IExtensible> iList = GetArtComponentList(synGid);
            
            if (iList == null) {
                iList = new List<IExtensible>();
                artSynComponentList.Add(new KeyValuePair<int, List<IExtensible>>(synGid, iList));
            }
            iList.Add(fragment);
        }
        
        // Third pass: for non-scroll targets whose config type is SCROLL, owned scrolls and
        // artifacts are matched against each recipe slot.
        foreach(int synGid in allSynSCrollOrArtList)
        {
            if(((GlobalType)synGid).IsScroll())
            {
                continue;
            }
            PBArtifactConf artifactConf = App.Game.ConfigureMgr.GetArtifactConf(synGid);
            if(artifactConf.type != (int)PBArtifactConf.PBArtifactType.SCROLL)
            {
                continue;
            }
            
            // These maps are rebuilt for every target, so each target is matched against the full
            // inventory. A single target cannot claim the same owned instance twice.
            Dictionary<long,int> myArtifactMapDic = new Dictionary<long,int>();
            foreach (PBViewHeroArtifact artifact in dataSysUser.ViewUser.artifacts)
            {
                myArtifactMapDic.Add(artifact.id,artifact.count);
            }
            

            Dictionary<long,PBViewHeroArtifact> myScrollMapDic = new Dictionary<long,PBViewHeroArtifact>();
            foreach (PBViewHeroArtifact scroll in dataSysUser.ViewUser.scrolls)
            {
                myScrollMapDic.Add(scroll.id,scroll);
            }
            
             List<IExtensible> iList = GetArtComponentList(synGid);

             if(iList == null)
             {
                 iList = new List<IExtensible>();
                 artSynComponentList.Add(new KeyValuePair<int,List<IExtensible>>(synGid,iList));
             }
            
            foreach(PBArtifactSynthesisConf conf in artifactConf.synConf)
            {
                // if synthesisConf.gid is scroll, find scroll from scrollArray
                // else, find artifact from artifactArray
                if(((GlobalType)conf.gid).IsScroll())
                {
                    // The first owned scroll instance with the slot's gid is used and removed from
                    // the map. A recipe that needs the same scroll twice therefore takes two
                    // different instances.
                    foreach(PBViewHeroArtifact scroll in myScrollMapDic.Values)
                    {
                        if(scroll.gid == conf.gid)
                        {
                                iList.Add(scroll);
                                canCombineArtIndex.Add(synGid);
                                myScrollMapDic.Remove(scroll.id);
                                break;
                        }
                    }
                }
                else
                {
                    PBViewHeroArtifact artifact = dataSysUser.ViewUser.artifacts.Find(delegate(PBViewHeroArtifact e)
                    {
                        return e.gid == conf.gid;
                    });
                    // Owned counts are decremented per slot. For example, if a recipe lists the
                    // same artifact twice and the player owns 1, the first slot adds it, the count
                    // drops to 0 and the second slot is skipped.
                    if(artifact != null)
                    {
                        if(myArtifactMapDic[artifact.id] > 0)
                        {
                            // Since we may use the conf more than once, we need to record the data.
                            iList.Add(artifact);
                            myArtifactMapDic[artifact.id]--;
                        }
                    }
                    
                }
            }
        }
        int index = 0;
        // Orders targets by a quality key, then by show level, then by gid. The direction of each
        // key is set by the CompareChain flags.
        artSynComponentList.Sort(new CompareChain<KeyValuePair<int, List<IExtensible>>>(false)
                                 .Add<int>(delegate(KeyValuePair<int, List<IExtensible>> item)
                                {
                                    // Artifact quality is offset by 10 while scroll quality is
                                    // not, so scrolls and artifacts fall into separate bands. For
                                    // example, scroll quality 3 keys as 3 and artifact quality 3
                                    // keys as 13.
                                    return ((GlobalType)item.Key).IsScroll() ? 
										App.Game.ConfigureMgr.GetScrollConf(item.Key).quality: App.Game.ConfigureMgr.GetArtifactConf(item.Key).quality + 10;
                                } ,false)
                                 .Add<int>(delegate(KeyValuePair<int, List<IExtensible>> item) 
                                {
                                    return ((GlobalType)item.Key).IsScroll() ? 
										App.Game.ConfigureMgr.GetScrollConf(item.Key).showLv : App.Game.ConfigureMgr.GetArtifactConf(item.Key).showLevel;
                                } ,false)
                                 .Add<int>(delegate(KeyValuePair<int, List<IExtensible>> item) 
                                {
                                    return item.Key;
                                } ,false)
                                 );
        
        // When a breadcrumb was cached, its root (the cache's top) becomes the selection, so the
        // list reopens on the same item.
        if(cachedGidStack.Count > 0)
        {
            currentCombineGid = cachedGidStack.Peek();
        }
        ArrayList artInfiniteInitItemList = new ArrayList();
        //  var item in myArtList can contains both artifact or scroll/fragment
        foreach(KeyValuePair<int, List<IExtensible>> item in artSynComponentList)
        {
            // index only advances for entries added to the left list. data.index is the row index
            // the next listed entry will receive.
            int gid = item.Key;
            List<IExtensible> myArtList = item.Value;
            PBArtifactConf artConf = App.Game.ConfigureMgr.GetArtifactConf(gid);
            
            // 创建合成数据
            ArtifactCombiner.CombinerInfinitInitItem data = new ArtifactCombiner.CombinerInfinitInitItem();
            data.index = index;
            data.artifactGid = gid;
            
            // 根据这个列表的具体类型设置options
            if(((GlobalType)gid).IsScroll())
            {
                // 如果是卷轴合成则传递自己的所有的碎片gid以及合成需要的碎片的数量
                data.model = 0;
                // Scroll targets use model 0 and pass only fragments. Entries that are not
                // PBViewArtifactFragment become null through the as cast.
                List<PBViewArtifactFragment> fList = new List<PBViewArtifactFragment>();
                foreach (IExtensible scroll in myArtList)
                {
                    PBViewArtifactFragment fragment = scroll as PBViewArtifactFragment;
                    fList.Add(fragment);
                }
                data.fragmentList = fList;
            }
            else
            {
                data.artOrfragmentList = myArtList;
                // Other targets pass the mixed scroll and artifact list, with model 2 for
                // SCROLL-type configs and 1 for ARTIFACT-type configs.
                if(artConf.type == (int)PBArtifactConf.PBArtifactType.SCROLL)
                {
                    data.model = 2;
                }
                else if(artConf.type == (int)PBArtifactConf.PBArtifactType.ARTIFACT)
                {
                    data.model = 1;
                }
                else
                {
                    Logger.LogError("error artifact in ArtifactSynthesisFrameWrapper, gid:" + gid + "  type:" + artConf.type);
                }
            }

            // Combiner data is stored for every target, including scrolls that never appear in the
            // list, so RefreshCombine can show a scroll reached through the breadcrumb.
            combineDic.Add(gid,data);
            if(((GlobalType)gid).IsScroll())
            {
                continue;
            }
            // 给左侧物品列表的数据
            if(!canRecombineList.Contains(gid))
            {
                // Targets outside canRecombineList are hidden when no material was matched.
                // SCROLL-type targets need a matched scroll, and ARTIFACT-type targets need a
                // non-empty list.
                if(artConf.type == (int)PBArtifactConf.PBArtifactType.SCROLL  && !canCombineArtIndex.Contains(gid))
                {
                    continue;
                }
                if(artConf.type == (int)PBArtifactConf.PBArtifactType.ARTIFACT && myArtList.Count == 0)
                {
                    continue;
                }
            }
			
			if(currentQualityFilter != 0)
			{
				// Filter 4 means quality 4 or higher. For example, filter 4 keeps qualities 4 and
				// 5, while filter 2 keeps only quality 2.
				if(currentQualityFilter == 4)
				{
					if(artConf.quality < currentQualityFilter)
					continue;
				}
				else if(artConf.quality != currentQualityFilter)
				{
					continue;
				}
			}
			
            LootArtifactItem.LootArtInfinitInitItem itemData = new LootArtifactItem.LootArtInfinitInitItem();
            itemData.index = index;
            // maxCount is the total number of targets, not the number of listed rows.
            itemData.maxCount = artSynComponentList.Count;
            itemData.gid = gid;
            itemData.level = 0;
            itemData.count = dataSysUser.GetMyArtifactTotalNum(gid);
            itemData.canSyn = GameLogicUtil.CanThisArtifactBeSynthesis(gid);
            // Only SCROLL-type targets are added as rows and mapped from row index to gid.
            if(artConf.type == (int)PBArtifactConf.PBArtifactType.SCROLL)
            {
                // With no prior selection, the first listed row becomes the selection.
                if(currentCombineGid == 0)
                {
                    currentCombineGid = gid;
                }
                artInfiniteInitItemList.Add(itemData);
                indexToGidDic.Add(index,gid);
                if (currentCombineGid != 0 && gid == currentCombineGid) {
                    currentCombineIndex = index;
                }
                ++index;
            }
        }
        
        // Opens the list at the remembered row when it is in range, and at row 0 otherwise.
        if (artInfiniteInitItemList.Count > currentCombineIndex) {
            artListPopulator.InitTableView(artInfiniteInitItemList, currentCombineIndex);		
        } else if (artInfiniteInitItemList.Count > 0) {
            artListPopulator.InitTableView(artInfiniteInitItemList, 0);	
        }
       
        if(indexToGidDic.Count > 0)
        {
            // currentCombineIndex is 0 unless the selected gid was listed, so an unlisted
            // selection falls back to the first row. artGidStack was cleared above, so
            // SelectArtifact does not return early here.
            SelectArtifact(indexToGidDic[currentCombineIndex]);
            // Repeats the highlight broadcast 0.1 s later, after InitTableView has run.
            Invoke("UpdateSelectedMark",0.1f);
        }
        // The lower arrows show for more than one row, and the upper arrows for more than four.
        int count = artInfiniteInitItemList.Count;
        bool bottom = count > 1;
        arrowUp1.SetActive(bottom);
        arrowDown1.SetActive(bottom);

        bool top = count > 4;
        arrowUp0.SetActive(top);
        arrowDown0.SetActive(top);

        // 暂时没有物品可以合成
        CenterTex.SetActive(0 == artInfiniteInitItemList.Count);
        
        // The breadcrumb is restored after the root is selected, so the cached deeper levels are
        // stacked on top of it.
        RestoreStack();
        // Re-enables the input that SynthesisArtifact disabled while its request was pending.
        CombineButtonCollider.enabled = true;
				InfoCollider.enabled=true;
		foreach(BoxCollider c in QualityFilterColliders)
		{
			c.enabled = true;
		}
		
    }

    /// <summary>
    /// Linear search by target gid. It returns null when the gid has no entry, and callers then
    /// create one. The data is a list of pairs so that it can be sorted.
    /// </summary>
    private List<IExtensible> GetArtComponentList(int gid)
    {
        List<IExtensible> iList = null;
        foreach (KeyValuePair<int, List<IExtensible>> item in artSynComponentList)
        {
            if (item.Key == gid)
            {
                iList = item.Value;
                break;
            }
        }
        return iList;
    }

    /// <summary>
    /// Gids without combiner data leave the combiner showing whatever it showed before.
    /// </summary>
    public void RefreshCombine(int gid)
    {
        if (combineDic.ContainsKey(gid))
        {
            combiner.InitiateByData(combineDic[gid]);
        }
        
    }

    /// <summary>
    /// Runs after a scroll is synthesized. It rebuilds that scroll's fragment list and updates the
    /// parent artifact's materials. needToRefreshScrollGid carries the gid because Invoke cannot
    /// pass arguments.
    /// </summary>
    private void RefreshCombineUIAndDataAfterCombineScroll()
    {
        DataSysUser dataSysUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
        // clear cache gid
        foreach (KeyValuePair<int, List<IExtensible>> item in artSynComponentList)
        {
            if(item.Key == needToRefreshScrollGid)
            {
                item.Value.Clear();
                break;
            }
        }
        // refresh
        List<PBViewArtifactFragment> fList = new List<PBViewArtifactFragment>();

        // Only fragments with a nonzero count whose target is the synthesized scroll are
        // collected.
        foreach(PBViewArtifactFragment fragment in dataSysUser.ViewUser.heroArtFragments)
        {
            if(fragment.count == 0)
            {
                continue;
            }
            PBArtifactFragmentConf fragmentConf = App.Game.ConfigureMgr.GetArtifactFragmentConf(fragment.gid);
            int synGid = fragmentConf.synthesisArtifactGid;
            
            if(needToRefreshScrollGid != synGid)
            {
                continue;
            }
            fList.Add(fragment);
        }
        combineDic[needToRefreshScrollGid].fragmentList = fList;
        PBScrollConf scrollConf = App.Game.ConfigureMgr.GetScrollConf(needToRefreshScrollGid);
        // The parent artifact is updated only when it has combiner data.
        if(combineDic.ContainsKey(scrollConf.synthesisArt))
        {
            int scrollIndex = dataSysUser.ViewUser.scrolls.FindIndex(delegate(PBViewHeroArtifact scroll)
            {
                return scroll.gid == needToRefreshScrollGid;
            });
            // A count of 1 means the scroll has just been obtained, so it is added as a new
            // material. Otherwise the matching scroll in the parent's list has its count raised.
            if(dataSysUser.ViewUser.scrolls[scrollIndex].count == 1)
            {
                combineDic[scrollConf.synthesisArt].artOrfragmentList.Add(dataSysUser.ViewUser.scrolls[scrollIndex]);
            }
            else
            {
                foreach(IExtensible ie in combineDic[scrollConf.synthesisArt].artOrfragmentList)
                {
                    PBViewHeroArtifact scroll = ie as PBViewHeroArtifact;
                    if(scroll.gid == needToRefreshScrollGid)
                    {
                        scroll.count++;
                        break;
                        
                    }
                }
            }
        }
        // Returns the breadcrumb from the scroll to its parent and redisplays the parent.
        TryPopOneStackItem();
        CombineButtonCollider.enabled = true;
				InfoCollider.enabled=true;
		
		foreach(BoxCollider c in QualityFilterColliders)
		{
			c.enabled = true;
		}
    }

    /// <summary>
    /// Runs after a non-scroll synthesis. When the breadcrumb is deeper than its root, it pops the
    /// finished item and rebuilds the parent's material list. Otherwise it rebuilds the whole UI.
    /// </summary>
    private void RefreshUIAfterCombine()
    {
        if(artGidStack.Count > 1)
        {
            RemoveOneStackItem();
            int gid = artGidStack.Peek();
            
            
            DataSysUser dataSysUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            List<IExtensible> list = new List<IExtensible>();
            PBArtifactConf artifactConf = App.Game.ConfigureMgr.GetArtifactConf(gid);
            Dictionary<int,int> artifactCountDic = new Dictionary<int,int>();
            // Each recipe slot adds the first owned instance with the slot's gid. Slots with no
            // owned match add nothing.
            foreach(PBArtifactSynthesisConf conf in artifactConf.synConf)
            {
                int materialGid = conf.gid;
                if(((GlobalType)materialGid).IsScroll())
                {
                    int index = dataSysUser.ViewUser.scrolls.FindIndex(delegate(PBViewHeroArtifact scroll)
                    {
                        return scroll.gid == materialGid;
                    });
                    if(index != -1)
                    {
                        list.Add(dataSysUser.ViewUser.scrolls[index]);
                    }
                }
                else
                {
                    PBViewHeroArtifact material = dataSysUser.ViewUser.artifacts.Find(delegate(PBViewHeroArtifact artifact)
                    {
                        return artifact.gid == materialGid;
                    });
                    if(material != null)
                    {
                        if(!artifactCountDic.ContainsKey(material.gid))
                            artifactCountDic.Add(material.gid,material.count);
                        if(artifactCountDic[material.gid] > 0)
                            artifactCountDic[material.gid]--;
                        list.Add(material);
                    }
                }
            }
            // The list is cleared and refilled in place, so the stored combiner data keeps the
            // same list object.
            combineDic[gid].artOrfragmentList.Clear();
            combineDic[gid].artOrfragmentList.AddRange(list);
            // A forced selection is needed because the parent is already on top after the pop.
            ForceChooseStackItem(artGidStack.Peek());
        }
        else
        {
            InitUI();
        }
        CombineButtonCollider.enabled = true;
				InfoCollider.enabled=true;
		foreach(BoxCollider c in QualityFilterColliders)
		{
			c.enabled = true;
		}
    }
	
	/// <summary>
	/// Applies a quality filter, rebuilds the list from row 0, and highlights the matching filter
	/// button.
	/// </summary>
	public void RefreshUIwithQuailtyFilter(int quality)
	{
		App.SoundMgr.Play("clickbutton", false, 1f, false);
		currentCombineIndex = 0;
		currentQualityFilter = quality;
		InitUI();
		
		//highlight
		foreach( GameObject h in QualityHighlightMarks)
		{
			h.SetActive(false);
		}
		if(quality > 0)
		{
			// Quality 1 maps to mark 0, and anything above 4 is clamped to the last mark. For
			// example, quality 5 gives index 4, which is clamped to 3. Quality 0 leaves all marks
			// off.
			int index = quality-1;
			if(index > 3)
			{
				index = 3;
			}
			QualityHighlightMarks[index].SetActive(true);
		}
	}
        
    // Use this for initialization
    void Start()
    {
        // Caches the row height of the grid.
        artifactItemHeight = ArtifactGrid.cellHeight;
		
		
		// Collects the effect's particle systems and stops them, so they only play through
		// PlayEffect.
		particleSystem = effect.GetComponentsInChildren<ParticleSystem>();
		for(int i=0;i<particleSystem.Length;i++)
		{
            particleSystem[i].Stop();
		}
    }

    /// <summary>
    /// Makes gid the new breadcrumb root. It returns early when gid is already the only breadcrumb
    /// entry. Otherwise the breadcrumb is cleared, the list highlight is updated and gid is pushed,
    /// which refreshes the combiner.
    /// </summary>
    public void SelectArtifact(int gid)
    {
        if(currentCombineGid == gid && artGidStack.Count == 1)
        {
            return;
        }
		App.SoundMgr.Play("clickbutton", false, 1f, false);
        ClearStack();
        currentCombineGid = gid;
        UpdateSelectedMark();
        AddStackItem(gid);
    }

    private void CloseLootUI() 
    {   
		// Resetting the static selection makes the next InitUI start on the first listed row.
		currentCombineGid = 0;
        App.Game.GUIFrameMgr.DeActive((int)GameFrameID.ArtifactSynthesisFrame, false);
    }
	

    private void UpdateSelectedMark()
    {
        // DontRequireReceiver keeps children without a SelectArtifact handler from raising errors.
        ArtifactGrid.BroadcastMessage("SelectArtifact", currentCombineGid, SendMessageOptions.DontRequireReceiver); 
    }
    
    /// <summary>
    /// Sends a synthesis request for the current gid. The buttons stay disabled until one of the
    /// refresh methods re-enables them.
    /// </summary>
    public void SynthesisArtifact() 
    {
        if (GameLogicUtil.CanThisArtifactBeSynthesis(currentCombineGid))
        {
            CombineButtonCollider.enabled = false;
            InfoCollider.enabled = false;
			foreach(BoxCollider c in QualityFilterColliders)
			{
				c.enabled = false;
			}
            // The callback reads the static currentCombineGid when the response arrives, not when
            // the request is sent.
            HttpLootListSender.SendPBSynthesisArtifactRequest(currentCombineGid, delegate(global::rpc.PBSynthesisArtifactMessage response)
            {
                if (response != null)
                {
                    SynthesisArtifactOver(currentCombineGid);                                        
                }
            });
        }
        else
        {
            UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_638"), 0f);
        }
    }
    
    /// <summary>
    /// Starts the combine animation and schedules the matching refresh after moveToCenterTime.
    /// RefreshUIData is scheduled with the same delay. It also advances the newbie guide and
    /// refreshes other open frames.
    /// </summary>
    private void SynthesisArtifactOver(int gid)
    {
        combiner.SynthesisArtifact(gid); // 带动画效果
        if(((GlobalType)gid).IsScroll())
        {
            // Stored in a field because the Invoke'd method takes no parameters.
            needToRefreshScrollGid = gid;
            Invoke("RefreshCombineUIAndDataAfterCombineScroll", moveToCenterTime);
        }
        else
        {
            Invoke("RefreshUIAfterCombine", moveToCenterTime);
        }
        Invoke("RefreshUIData", moveToCenterTime);
        PlayEffect();
        
        App.SoundMgr.Play(AudioResources.levelup, false, false, 1f);
		
		// The guide only advances when its active arrow points at "ConfirmButton".
		if(App.Game.NewbieGuideMgr.ActiveNewbieGuide != null && App.Game.NewbieGuideMgr.ActiveNewbieGuide.mArrow.mNameTarget == "ConfirmButton")
		{
			App.Game.NewbieGuideMgr.NextStep();
		}
		
        if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.HeroInformationFrame))
        {
			HeroInformationFrame.Instance.Refresh();
        }
        
        if(App.Game.GUIFrameMgr.IsActive((int)GameFrameID.ArtifactSingleList)) 
        {
			ArtifactSingleList.Instance.RefreshList();
        }
    }
    
    /// <summary>
    /// Drills into a material by pushing it onto the breadcrumb and making it current.
    /// </summary>
    private void SelectSubArtComponent(int artifactGid)
    {
        currentCombineGid = artifactGid;
	
        AddStackItem(artifactGid) ;
    }
    
    /// <summary>
    /// Passes the gid to the loot frame through its static field, then opens that frame.
    /// </summary>
    private void JumpToScrollPage(int artifactGid)
    {
        LootFrameWrapper.currentCombineGid = artifactGid;
        App.Game.GUIFrameMgr.Active((int)GameFrameID.LootFrame);       
    }
	
	/// <summary>
	/// Shows a different localized text through the same escape handling as ShowInfo.
	/// </summary>
	private void ShowGameDetail()
	{
		string description = MultilanguageMgr.GetMutiText ("text_1000").Replace ("\\n","\n");
        DescriptionDialogFrame.Instance.ShowDescriptionDialog(description,string.Empty);
	}

    /// <summary>
    /// Combiner data per target gid, filled by InitUI and patched by the post-synthesis refresh
    /// methods.
    /// </summary>
    Dictionary<int, ArtifactCombiner.CombinerInfinitInitItem> combineDic = new Dictionary<int, ArtifactCombiner.CombinerInfinitInitItem>();
    /// <summary>
    /// Owned materials per target gid, sorted by InitUI into list order.
    /// </summary>
    List<KeyValuePair<int, List<IExtensible>>> artSynComponentList = new List<KeyValuePair<int,List<IExtensible>>>();
    
    private float artifactItemHeight;
    private float combineItemHeight;

    private int topArtIndex;
    
	private int totalItemCount = 6;
    private int bottomArtIndex = 3;
    /// <summary>
    /// Delay in seconds before the post-synthesis refreshes run.
    /// </summary>
    private float moveToCenterTime = 1;

    
    InfiniteListPopulator artListPopulator;

    /// <summary>
    /// Maps a left-list row index to its gid. Only listed rows have entries.
    /// </summary>
    private Dictionary<int, int> indexToGidDic = new Dictionary<int, int>();

    private int needToRefreshScrollGid = 0;
    
    /// <summary>
    /// When an XDataArtifactSynthesisFrameWrapper is attached, copies its references and enabled
    /// state into this component.
    /// </summary>
    void Awake()
    {
        XDataArtifactSynthesisFrameWrapper myData = GetComponent<XDataArtifactSynthesisFrameWrapper>();
        if (myData != null)
        {
            this.enabled = myData.enabled;
            ArtifactGrid = myData.ArtifactGrid;
            ArtifactItem = myData.ArtifactItem;
            ArtifactCombineItem = myData.ArtifactCombineItem;
            ArtifactPanel = myData.ArtifactPanel;
            CombinePanel = myData.CombinePanel;
            CenterTex = myData.CenterTex;
            CombineButtonCollider = myData.CombineButtonCollider;
			InfoCollider = myData.InfoCollider;
			QualityFilterColliders = myData.QualityFilterColliders;
            arrowUp0 = myData.arrowUp0; 
            arrowUp1 = myData.arrowUp1;
            arrowDown0 = myData.arrowDown0;
            arrowDown1 = myData.arrowDown1;
            effect = myData.effect;
            
			// The combiner component is reused if present on the referenced object and added there
			// otherwise.
			if (myData.combiner != null)
            {
                combiner = myData.combiner.gameObject.GetComponent<ArtifactCombiner>();
                
                if(combiner == null)
                {
                    combiner = myData.combiner.gameObject.AddComponent<ArtifactCombiner>();
                }
            }
                
			StackParent = myData.StackParent;
			StackItem = myData.StackItem;
			QualityHighlightMarks = myData.QualityHighlightMarks;
            
            // Both components then refer to the same Stack object, so pushes and pops through
            // either one are seen by both.
            artGidStack = myData.artGidStack;
        }
    }
}
