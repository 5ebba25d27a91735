using System.Collections.Generic;
using config;
using view;

namespace LittleEmpire2.GameLogic.DataSystem
{
    /// <summary>
    /// One goods of the item shop.
    /// </summary>
    public class ShopItemInfo
    {
        public PBStoreConf Conf;
        /// <summary>
        /// position among the goods on show
        /// </summary>
        public int Index;
    }

    /// <summary>
    /// The item shop's goods and prices, and the refresh timers and daily refresh counts of the
    /// mystery, crusade (gem), glyph and black market shops. A timer that runs out marks its shop
    /// for refreshing.
    /// </summary>
    public class DataSysShop : DataSys
    {
        public static class ItemID
        {
            public const int SkillItem = 50000002;
            public const int Gold = (int)GlobalType.GoldItem;
        }

        public List<ShopItemInfo> ShopItemInfos = new List<ShopItemInfo>();

        public long MysteryShopRefreshTime;
        public long GemShopRefreshTime;
        public long GlyphShopRefreshTime;

        public bool NeedRefresh;
        public bool GemShopNeedRefresh;
        public bool GlyphShopNeedRefresh;
        public bool BlackShopNeedRefresh;

        public int MysteryDailyRefreshCount;
        public int CrusadeDailyRefreshCount;
        public int GlyphDailyRefreshCount;
        public int BlackDailyRefreshCount;

        public DataSysShop(int id) : base(id)
        {
        }

        /// <summary>
        /// The black market stays until the end time the city response gave.
        /// </summary>
        public long BlackShopRefreshTime
        {
            get
            {
                DataSysUser user = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
                return user == null ? 0 : (user.userBlackMarkerEndTime - LittleEmpire2.Base.Util.SysUtil.currentTimeMillis()) / 1000;
            }
        }

        /// <summary>
        /// Rebuilt from the store table each time the configuration is loaded.
        /// </summary>
        public void InitDataSysShopInfo()
        {
            ShopItemInfos.Clear();
            foreach (PBStoreConf conf in App.Game.ConfigureMgr.Cfg.storeItems)
            {
                ShopItemInfos.Add(new ShopItemInfo { Conf = conf, Index = ShopItemInfos.Count });
            }
        }

        /// <summary>
        /// Null for goods the shop does not sell.
        /// </summary>
        public PBStoreConf GetShopItemById(int itemGid)
        {
            ShopItemInfo info = ShopItemInfos.Find(e => e.Conf.itemGid == itemGid);
            return info == null ? App.Game.ConfigureMgr.GetStoreItemConf(itemGid, 0) : info.Conf;
        }

        /// <summary>
        /// Null while nothing of the goods was bought today.
        /// </summary>
        public PBViewUserBuyRecord GetBuyRecord(int itemGid)
        {
            DataSysUser user = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            if (user == null || user.ViewUser == null)
            {
                return null;
            }
            return user.ViewUser.buyRecord.Find(e => e.gid == itemGid);
        }

        /// <summary>
        /// The mojo of the next one bought today.
        /// </summary>
        public int CalSingleShopItemMojo(int itemGid)
        {
            PBViewUserBuyRecord record = GetBuyRecord(itemGid);
            return CalSingleShopItemMojo(itemGid, record == null ? 0 : record.dailyCount);
        }

        /// <summary>
        /// The mojo of one bought after boughtCount today: the cost (the first non-zero count of
        /// buyCosts), risen by addPrice for each one bought before.
        /// </summary>
        public int CalSingleShopItemMojo(int itemGid, int boughtCount)
        {
            PBStoreConf conf = GetShopItemById(itemGid);
            PBConfReward cost = conf == null ? null : conf.buyCosts.Find(e => e.count != 0);
            if (cost == null)
            {
                return 0;
            }
            return cost.count + conf.addPrice * System.Math.Max(boughtCount, 0);
        }

        /// <summary>
        /// The mojo of the next count bought today together.
        /// </summary>
        public int CalMultiShopItemMojo(int itemGid, int count)
        {
            PBViewUserBuyRecord record = GetBuyRecord(itemGid);
            int bought = record == null ? 0 : record.dailyCount;
            int total = 0;
            for (int i = 0; i < count; i++)
            {
                total += CalSingleShopItemMojo(itemGid, bought + i);
            }
            return total;
        }

        public void UpdataPerSec(int Delta)
        {
            if (MysteryShopRefreshTime > 0)
            {
                MysteryShopRefreshTime -= Delta;
                NeedRefresh |= MysteryShopRefreshTime <= 0;
            }
            if (GemShopRefreshTime > 0)
            {
                GemShopRefreshTime -= Delta;
                GemShopNeedRefresh |= GemShopRefreshTime <= 0;
            }
            if (GlyphShopRefreshTime > 0)
            {
                GlyphShopRefreshTime -= Delta;
                GlyphShopNeedRefresh |= GlyphShopRefreshTime <= 0;
            }
            DataSysUser user = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            if (user != null && user.userBlackMarkerEndTime > 0 && BlackShopRefreshTime <= 0)
            {
                BlackShopNeedRefresh = true;
            }
        }
    }
}
