/*
 * Lists artifacts for one hero in an infinite list, split into a recommended tab and four quality
 * tabs: white, green, blue and purple. Start builds one TabStrategy per tab and shows the first
 * one. Each tab switch converts the clicked index to a tab, asks that tab's strategy for an
 * ArrayList of ArtifactSingleItemData, and hands it to the list. RecommandTabStrategy ranks the
 * hero's recommended artifacts by a status computed from hero and user data, while
 * OtherTabStrategy lists every artifact-type config whose quality maps to its color.
 */
using LittleEmpire2;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.DataSystem.Extension;
using LittleEmpire2.GameLogic.UI;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using view;
using LittleEmpire2.Base.InfiniteList;
/// <summary>
/// 神器单个列表组件
/// </summary>
public class ArtifactSingleListWrapper : MonoBehaviour
{
    /// <summary>
    /// Recommand is 0 and the qualities follow from 1, so RefreshList can recover a click index by
    /// subtracting one.
    /// </summary>
    private enum TabItemIndex
    {
        Recommand,
        White,
        Green,
        Blue,
        Purple
    }

    public UIGrid TabList;

	public GameObject OnlyOneTab;

    public InfiniteListPopulator ArtifactList;
    public GameObject ArtifactItem;

    /// <summary>
    /// Holds Recommand (0) until the first OnTabItemClick sets it.
    /// </summary>
    TabItemIndex CurrentTab;

	/// <summary>
	/// Starts at 0 and changes only in RefreshList, so the list built in Start uses hero id 0.
	/// </summary>
	long heroId;

    Dictionary<TabItemIndex, TabStrategy> tabStrategies;

	bool ShowOneTab = false;

    // Use this for initialization
    void Start()
    {
        // Overwrites any inspector value with the first populator found on this object or its
        // children.
        ArtifactList = GetComponentInChildren<InfiniteListPopulator>();

        tabStrategies = new Dictionary<TabItemIndex, TabStrategy>();
        tabStrategies.Add(TabItemIndex.Recommand, new RecommandTabStrategy());
        tabStrategies.Add(TabItemIndex.White, new OtherTabStrategy(ArtifactQualityColor.White));
        tabStrategies.Add(TabItemIndex.Green, new OtherTabStrategy(ArtifactQualityColor.Green));
        tabStrategies.Add(TabItemIndex.Blue, new OtherTabStrategy(ArtifactQualityColor.Blue));
        tabStrategies.Add(TabItemIndex.Purple, new OtherTabStrategy(ArtifactQualityColor.Purple));
		// With ShowOneTab false, index 0 opens the White tab; with it true, the Recommand tab.
		OnTabItemClick(0);
    }

    // Update is called once per frame
    void Update()
    {
    }


	/// <summary>
	/// Only the false case touches objects: it shows the tab list and hides the single tab. A true
	/// value is just stored, and it later makes every index map to Recommand.
	/// </summary>
	public void SetShowOneTab(bool flag)
	{
		ShowOneTab = flag;
		if (ShowOneTab) {
		}
		else {
			this.TabList.gameObject.SetActive(true);
			this.OnlyOneTab.SetActive(false);
		}
	}

	/// <summary>
	/// The index skips Recommand: 0 to 3 map to White, Green, Blue and Purple, and any other value
	/// falls back to White. For example, 2 gives Blue and -1 gives White.
	/// </summary>
	TabItemIndex ConvertIndexToTabItemIndex(int Index)
	{
		TabItemIndex index = TabItemIndex.White;

		if (ShowOneTab) {
			index = TabItemIndex.Recommand;
		} else {
			switch (Index) {
			case 0:
				index = TabItemIndex.White;
				break;
			case 1:
				index = TabItemIndex.Green;
				break;
			case 2:
				index = TabItemIndex.Blue;
				break;
			case 3:
				index = TabItemIndex.Purple;
				break;
			default:
				break;
			}
		}

		return index;
	}

    void OnTabItemClick(int idx)
    {
		CurrentTab = ConvertIndexToTabItemIndex (idx);

        // Start adds an entry for every TabItemIndex value, so this lookup fails only if it is
        // called before Start.
        var tabStrategy = tabStrategies[CurrentTab];
        var list = tabStrategy.FilterData(heroId);
        ArtifactList.InitTableView(list, 0);
    }

	private void RefreshList(long heroid)
    {
		heroId = heroid;
        if (ArtifactList == null)
        {
            return;
        }
        // Turns the current tab back into a click index: Blue is 3, so 2 is passed, which maps
        // back to Blue. From Recommand, -1 falls to White unless ShowOneTab is set.
        OnTabItemClick((int)CurrentTab - 1);
    }

	private void Awake(){
		var xui = this.GetComponent<XDataArtifactSingleListWrapper> ();
		if (xui != null) {
			this.enabled = xui.enabled;

			this.TabList = xui.TabList;
			this.OnlyOneTab = xui.OnlyOneTab;
			this.ArtifactItem = xui.ArtifactItem;
		}
	}

}

/// <summary>
/// Builds items only for the ids in the hero's recommendArt config, in that order before sorting.
/// </summary>
class RecommandTabStrategy : TabStrategy
{
    public ArrayList FilterData(long heroid)
    {
        var listdatas = new ArrayList();
        var userData = App.Game.DataSysMgr.DataSysUser;
        var userLevel = userData.ViewUser.level;

	    view.PBViewHero heroView = ConfigureMgr.GetHeroView (heroid);

        // When HeroListFrame.viewMulServerPvpHeros is set, the hero comes from
        // DataSysBattleList.GetCrossHero instead of ConfigureMgr.
        if (HeroListFrame.viewMulServerPvpHeros)
        {
            heroView = DataSysBattleList.GetCrossHero(heroid);
        }

        var heroConf = App.Game.ConfigureMgr.GetWarriorConf(heroView.gid);

        List<int> recommendList = new List<int>();
        heroConf.recommendArt.ForEach(e => {
            recommendList.Add(e);
        });

        List<ArtifactSingleItemData> recommandDatas = new List<ArtifactSingleItemData>();
        recommendList.ForEach(gid => {

            var conf = App.Game.ConfigureMgr.GetArtifactConf(gid);

            ArtifactSingleItemData itemdata = new ArtifactSingleItemData();
			itemdata.targetHeroID = heroid;
            itemdata.ArtifactConf = conf;

            // Status takes the first case that matches: 3 if the hero already holds this artifact,
            // 2 if the user has it active, 1 if the user level reaches showLevel or scroll
            // fragments exist for it, and 0 otherwise. For example, with showLevel 20 and a level
            // 25 user, an artifact that is neither held nor active gets 1.
            if (heroView.artifactGid == gid)
            {
                itemdata.Status = 3;
            }
            else if (userData.IsArtifactActive(gid))
            {
                itemdata.Status = 2;
            }
            else if (conf.showLevel <= userLevel)
            {
                itemdata.Status = 1;
            }
            else if (GameLogicUtil.HaveScrollFragmentForArtifact(conf))
            {
                itemdata.Status = 1;
            }
            else
            {
                itemdata.Status = 0;
            }

            recommandDatas.Add(itemdata);
        });

        // Ordered by Status, then GetLevel, then configured quality, with each later key only
        // breaking ties in the earlier ones.
        recommandDatas.Sort(new CompareChain<ArtifactSingleItemData>(true)
                .Add(data => data.Status, false)
                .Add(data => data.GetLevel(), false)
                .Add(data => data.GetConfQuality(), false));

        recommandDatas.ForEach(e =>
        {
            listdatas.Add(e);
        });

        return listdatas;
    }

}

class OtherTabStrategy : TabStrategy
{
    private ArtifactQualityColor color;

    public OtherTabStrategy(ArtifactQualityColor c)
    {
        color = c;
    }

    /// <summary>
    /// Quality 1, 2 and 3 give White, Green and Blue; 4 or above gives Purple; zero or a negative
    /// value falls back to White. For example, quality 6 gives Purple.
    /// </summary>
    public ArtifactQualityColor GetConfColorValue(int quality)
    {
        var value = ArtifactQualityColor.White;
        switch (quality)
        {
            case 1:
                value = ArtifactQualityColor.White;
                break;
            case 2:
                value = ArtifactQualityColor.Green;
                break;
            case 3:
                value = ArtifactQualityColor.Blue;
                break;
            default:
                if (quality >= 4)
                {
                    value = ArtifactQualityColor.Purple;
                }
                break;
        }
        return value;
    }

    public ArrayList FilterData(long heroid)
    {
        Dictionary<int, config.PBArtifactConf> dict = App.Game.ConfigureMgr.GetAllArifactConfigs();

        // Keeps only configs of the ARTIFACT type whose quality maps to this tab's color.
        var configs = from artiConf in dict.Values
                      where artiConf.type == (int)config.PBArtifactConf.PBArtifactType.ARTIFACT
                      && GetConfColorValue(artiConf.quality) == this.color
                      select artiConf;

        List<ArtifactSingleItemData> datas = new List<ArtifactSingleItemData>();

        configs.ToList().ForEach(conf =>
        {
            ArtifactSingleItemData itemdata = new ArtifactSingleItemData();
            itemdata.ArtifactConf = conf;
			itemdata.targetHeroID = heroid;
            // Every item gets Status 3, and heroid is only copied into the items, so the contents
            // of the list do not depend on the hero.
            itemdata.Status = 3;
            datas.Add(itemdata);
        });

        // Since every Status is equal, quality alone decides the order.
        datas.Sort(new CompareChain<ArtifactSingleItemData>(true)
                .Add(data => data.Status, false)
                .Add(data => data.ArtifactConf.quality, false));


        ArrayList listdatas = new ArrayList();
        datas.ForEach(e =>
        {
            listdatas.Add(e);
        });

        return listdatas;
    }

}
