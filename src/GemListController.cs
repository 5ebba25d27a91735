/*
 * Builds the user's gem list for an InfiniteListPopulator, two gems per row. RefreshUI filters the
 * user's gems with the predicate picked by Filter, groups them into rows of GemItemData and hands
 * the rows to the populator. Start reads preselected counts from an active
 * GemDecomposeFrameWrapper for the first build only, then subscribes to user data changes. A
 * change only sets a flag, so Update rebuilds once on the next frame; OnDestroy unsubscribes.
 */
using System.Collections.Generic;
using System;
using System.Collections;
using System.Linq;
using LittleEmpire2;
using LittleEmpire2.Base.InfiniteList;
using LittleEmpire2.GameLogic.DataSystem;
using view;

/// <summary>
/// List gem items, 2 items per row.
/// </summary>
[UnityEngine.RequireComponent(typeof(InfiniteListPopulator))]
public class GemListController : UnityEngine.MonoBehaviour
{
    private const int ColumnNum = 2;

    public XDataGemListController.GemFilter Filter;

    /// <summary>
    /// Indexed by the Filter value cast to int, so the enum order must match. Index 0 accepts every
    /// gem; indexes 1, 2 and 3 select config types 1, 3 and 2; index 4 takes any type above 3.
    /// </summary>
    Predicate<PBViewGem>[] filters = new Predicate<PBViewGem>[] {
        gem => true,
        gem => GetGemType(gem) == 1,
        gem => GetGemType(gem) == 3,
        gem => GetGemType(gem) == 2,
        gem => GetGemType(gem) > 3
    };

    private static int GetGemType(PBViewGem gem)
    {
        config.PBGemConf gemConf = App.Game.ConfigureMgr.GetGemConf(gem.gid);
        return gemConf.type;
    }

    public class GemItemData
    {
        public PBViewGem Gem;
        public int SelectCount;

        public GemItemData()
        {
        }

        public GemItemData(PBViewGem gem, int selectCount = 0)
        {
            this.Gem = gem;
            this.SelectCount = selectCount;
        }
    }

    InfiniteListPopulator populator;
    bool initialized;
    Dictionary<GlobalType, int> preSelectDict;
    DataSysUser userData;
    bool needsRefreshUI;

    void Awake()
    {
        XDataGemListController xdata = GetComponent<XDataGemListController>();

        if (null != xdata)
        {
            this.enabled = xdata.enabled;
            Filter = xdata.Filter;
        }
        populator = GetComponent<InfiniteListPopulator>();
    }

    void Start()
    {
		if(GemDecomposeFrameWrapper.ActiveInstance!=null)
			preSelectDict = GemDecomposeFrameWrapper.ActiveInstance.SelectedDict;

        userData = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);

		RefreshUI();
		// preSelectDict is cleared after the first build, so later rebuilds from data changes
		// start every count at zero.
		preSelectDict = null;
        userData.Change += OnDataChange;
    }

    void Update()
    {
        if (needsRefreshUI)
        {
            RefreshUI();

            needsRefreshUI = false;
        }
    }

    void OnDataChange(DataSysUser userData)
    {
        // Several changes within one frame collapse into a single rebuild.
        needsRefreshUI = true;
    }

    void OnDestroy()
    {
        if (userData != null)
        {
            userData.Change -= OnDataChange;
        }
    }

    //	 Should be called after data loaded from server
    void RefreshUI()
    {
        // filter gems
        DataSysUser userData = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
        List<PBViewGem> gemFiltered = userData.ViewUser.gem.FindAll(e => filters[(int)Filter](e)).ToList();
        // arrange to list items
        ArrayList gemLists = new ArrayList();
        // arrange gem items
        for (int i = 0; i < gemFiltered.Count; i += ColumnNum)
        {
            List<GemItemData> oneList = new List<GemItemData>();

            for (int col = 0; col < ColumnNum; col++)
            {
                if (i + col >= gemFiltered.Count)
                    break;

                int selectCount;
                // For example, five gems give rows of 2, 2 and 1. Each gem's count comes from
                // preSelectDict keyed by its gid, or is 0 when absent.
                oneList.Add(new GemItemData(gemFiltered[i + col], preSelectDict != null && preSelectDict.TryGetValue((GlobalType)gemFiltered[i + col].gid, out selectCount) ? selectCount : 0));
            }

            gemLists.Add(oneList);
        }
		populator.InitTableView(gemLists, 0);
	}
}
