/*
 * Builds one of three shop lists (arena, alliance, war) in an NGUI grid by cloning a template
 * entry for each configured item and giving it the item config plus the user's purchase record for
 * that gid. It then shows the shop's title, icon and the user's balance in that shop's currency.
 * The spawned entries live in shopObjs, keyed by item gid. Each list build first destroys and
 * empties them, and the refresh methods walk the same map after a purchase to update the balance
 * and have every entry redraw. Awake can take all references, shopObjs included, from an XData
 * companion component.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic;
using config;
using view;
using LittleEmpire2.UnityEx;

public class ArenaShopFrameWrapper : MonoBehaviour {

	public UIGrid              GridBattleShop;				// Battle扫荡显示面板
	public GameObject          BattleShopItemGO;			// 扫荡显示物件
	public UILabel             Score;                       //当前jifen
	public UILabel             Title;                       //商店名称
    public UISprite            Icon;                        //商店Icon

    /// <summary>
    /// Maps item gid to its spawned entry. Dictionary.Add throws on a repeated gid, so every list
    /// build must clear this map before adding to it. Awake may swap this instance for the XData
    /// component's own dictionary.
    /// </summary>
    public Dictionary<int, GameObject> shopObjs = new Dictionary<int, GameObject>();
	
	void Start () {
		
	}
	
	void Update () {

	}

    /// <summary>
    /// 清空列表
    /// </summary>
    private void ClearShopList()
    {
        // Entries are destroyed through the map, so only objects recorded here are removed from
        // the grid.
        foreach (GameObject go in shopObjs.Values)
        {
            GameObject.Destroy(go);
        }
        // Emptying the map after destroying drops references to destroyed objects and lets the
        // next build add the same gids again without an exception.
        shopObjs.Clear();
    }
    private void ArenaShopExchangeReq(int gid)
    {
        // Only forwards the gid. No balance or purchase-limit check happens on this side.
        HttpShopSender.BattleShopExchangeRequest(gid);
    }

    ///刷新购买成功后的竞技场项
    private void RefreshBuyBattleShopItem()
    {
        DataSysUser dsUser = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
        // Reads arena.score directly, so ViewUser.arena must be set whenever this runs.
        Score.text = dsUser.ViewUser.arena.score.ToString();
        foreach (KeyValuePair<int, GameObject> kv in shopObjs)
        {
            GameObject shItemGo = kv.Value;
            // Unity's overloaded null comparison also treats destroyed GameObjects as null, so
            // entries already destroyed are skipped.
            if (shItemGo!=null)
            {
                BattleShopItem battleShItem = shItemGo.GetComponent<BattleShopItem>();
                // No data is passed in, so whatever the entry redraws comes from its own state.
                battleShItem.RefreshBuyItem();
            }
        }
    }

    ///刷新购买成功后的联盟兑换项
    private void RefreshBuyAllianceShopItem()
    {
        DataSysUser dsUser = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
        // Same walk as the arena refresh, but the label shows the alliance coin instead;
        // allianceMember must be non-null here.
        Score.text = dsUser.ViewUser.allianceMember.allianceCoin.ToString();
        foreach (KeyValuePair<int, GameObject> kv in shopObjs)
        {
            GameObject shItemGo = kv.Value;
            if (shItemGo!=null)
            {
                BattleShopItem battleShItem = shItemGo.GetComponent<BattleShopItem>();
                battleShItem.RefreshBuyItem();
            }
        }
    }
    
    ///刷新购买成功战争兑换项
    private void RefreshBuyCrusadeShopItem()
    {
        DataSysUser dsUser = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
        // Shows crusadeCoin, which sits on ViewUser itself rather than on a nested object.
        Score.text = dsUser.ViewUser.crusadeCoin.ToString();
        foreach (KeyValuePair<int, GameObject> kv in shopObjs)
        {
            GameObject shItemGo = kv.Value;
            if (shItemGo!=null)
            {
                BattleShopItem battleShItem = shItemGo.GetComponent<BattleShopItem>();
                battleShItem.RefreshBuyItem();
            }
        }
    }

    /// <summary>
    /// 初始化竞技场商店列表
    /// </summary>
    private void InitShopItemList()
    {
        Title.text = MultilanguageMgr.GetMutiText("text_449");
        Icon.spriteName = "icon_rank9";
        // Clearing first matters because both the grid and shopObjs would otherwise keep the
        // previous shop's entries, and the Add below would throw for any gid still present.
        ClearShopList();
        //竞技场商店物品信息列表
        Dictionary<int, PBArenaShopConf> conf = App.Game.ConfigureMgr.GetBattleShopDic();
        //用户信息
        DataSysUser dsUser = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
        //已购买记录
        Dictionary<int, PBViewUserBuyRecord> disBuyRecord = dsUser.ViewUser.buyRecord.ToDictionary(dic => dic.gid);
        //初始化商店列表
        foreach (KeyValuePair<int, PBArenaShopConf> kv in conf)
        {
            PBArenaShopConf itemConf = kv.Value; //读取每一个商品
            PBViewUserBuyRecord buyRecord = null; //初始化已购买记录对象
            //如果此商品已购买，读取其已购买记录
            if (disBuyRecord.ContainsKey(itemConf.gid))
            {
                buyRecord = disBuyRecord[itemConf.gid];
            }
            GameObject battleShopItem = Instantiate(BattleShopItemGO);//生成扫荡物件
            // The clone is activated explicitly, so it shows even when the template object is kept
            // inactive.
            battleShopItem.SetActive(true);
            battleShopItem.transform.parent = GridBattleShop.transform;
            battleShopItem.transform.ResetLocalTRS();
            // Keyed by the config's gid rather than the dictionary key kv.Key.
            shopObjs.Add(itemConf.gid, battleShopItem);
            BattleShopItem batS = battleShopItem.GetComponent<BattleShopItem>();
            batS.InitBattleShopItem(itemConf, buyRecord);

        }
        // Flags the grid to lay out the new children. The scroll view is looked up on the grid's
        // direct parent, which must carry a UIScrollView or the next line throws.
        GridBattleShop.repositionNow = true;
        UIScrollView scrollView = GridBattleShop.transform.parent.gameObject.GetComponent<UIScrollView>();
        scrollView.ResetPosition();
        //用户竞技场分数
        if (dsUser.ViewUser.arena!=null)
        {
            // Unlike the alliance and war lists, there is no fallback when arena is null, so the
            // label keeps whatever it showed before.
            Score.text = dsUser.ViewUser.arena.score.ToString();
        }
    }

    /// <summary>
    /// 初始化联盟兑换商店列表
    /// </summary>
    private void InitAllianceShopItemList()
    {
        // Title and icon come from fixed keys, so switching shops on the same frame overwrites
        // them each time.
        Title.text = MultilanguageMgr.GetMutiText("text_1161");
        Icon.spriteName = "icon_rank6";
        //清除列表数据
        ClearShopList();
        //联盟商店物品信息列表
        Dictionary<int, PBAllianceShopConf> conf = App.Game.ConfigureMgr.GetAllianceShopDic();
        //用户信息
        DataSysUser dsUser = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
        //已购买记录
        Dictionary<int, PBViewUserBuyRecord> disBuyRecord = dsUser.ViewUser.buyRecord.ToDictionary(dic => dic.gid);
        //初始化商店列表
        foreach (KeyValuePair<int, PBAllianceShopConf> kv in conf)
        {
            PBAllianceShopConf itemConf = kv.Value; //读取每一个商品
            PBViewUserBuyRecord buyRecord = null; //初始化已购买记录对象
            //如果此商品已购买，读取其已购买记录
            if (disBuyRecord.ContainsKey(itemConf.gid))
            {
                buyRecord = disBuyRecord[itemConf.gid];
            }
            GameObject battleShopItem = Instantiate(BattleShopItemGO);//生成扫荡物件
            battleShopItem.SetActive(true);
            battleShopItem.transform.parent = GridBattleShop.transform;
            battleShopItem.transform.ResetLocalTRS();
            shopObjs.Add(itemConf.gid, battleShopItem);
            BattleShopItem batS = battleShopItem.GetComponent<BattleShopItem>();
            batS.InitAllianceShopItem(itemConf, buyRecord);

        }
        GridBattleShop.repositionNow = true;
        UIScrollView scrollView = GridBattleShop.transform.parent.gameObject.GetComponent<UIScrollView>();
        scrollView.ResetPosition();
        //用户联盟积分
        if (dsUser.ViewUser.allianceMember!=null)
        {
            Score.text = dsUser.ViewUser.allianceMember.allianceCoin.ToString();
        }
        else { Score.text = "0"; }
    }
    
    /// <summary>
    /// 初始化战争兑换商店列表
    /// </summary>
    private void InitWarShopItemList()
    {
        // A literal title, not looked up through MultilanguageMgr like the other two shops.
        Title.text = "WarShop";
        Icon.spriteName = "icon_rank6";
        //清除列表数据
        ClearShopList();
        //战争商店物品信息列表
        Dictionary<int, PBCrusadeShopConf> conf = App.Game.ConfigureMgr.GetCrusadeShopDic();
        //用户信息
        DataSysUser dsUser = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
        //已购买记录
        Dictionary<int, PBViewUserBuyRecord> disBuyRecord = dsUser.ViewUser.buyRecord.ToDictionary(dic => dic.gid);
        //初始化商店列表
        foreach (KeyValuePair<int, PBCrusadeShopConf> kv in conf)
        {
            PBCrusadeShopConf itemConf = kv.Value; //读取每一个商品
            PBViewUserBuyRecord buyRecord = null; //初始化已购买记录对象
            //如果此商品已购买，读取其已购买记录
            if (disBuyRecord.ContainsKey(itemConf.gid))
            {
                buyRecord = disBuyRecord[itemConf.gid];
            }
            GameObject battleShopItem = Instantiate(BattleShopItemGO);//生成扫荡物件
            battleShopItem.SetActive(true);
            battleShopItem.transform.parent = GridBattleShop.transform;
            battleShopItem.transform.ResetLocalTRS();
            shopObjs.Add(itemConf.gid, battleShopItem);
            BattleShopItem batS = battleShopItem.GetComponent<BattleShopItem>();
            // Same build steps as the other two lists; only the entry's init method and config
            // type differ.
            batS.InitWarShopItem(itemConf, buyRecord);

        }
        GridBattleShop.repositionNow = true;
        UIScrollView scrollView = GridBattleShop.transform.parent.gameObject.GetComponent<UIScrollView>();
        scrollView.ResetPosition();
        //用户战争积分
        if (dsUser.ViewUser.crusade!=null)
        {
            Score.text = dsUser.ViewUser.crusadeCoin.ToString();
        }
        else { Score.text = "0"; }
    }

    void Awake()
    {
        XDataArenaShopFrameWrapper xdata = gameObject.GetComponent<XDataArenaShopFrameWrapper>();
        if (xdata != null)
        {
            enabled = xdata.enabled;
            
// Copies the reference, so this component and the XData component share one dictionary. Every
// field is copied as-is, including nulls.
shopObjs = xdata.shopObjs;
GridBattleShop = xdata.GridBattleShop;
BattleShopItemGO = xdata.BattleShopItemGO;
Score = xdata.Score;
Title = xdata.Title;
Icon = xdata.Icon;

        }
    }

}
