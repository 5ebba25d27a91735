/*
 * Keeps the client-side copy of a player's abyss progress: passed levels keyed by level id,
 * instance progress keyed by instance id, rank data keyed by level id, and hero health and energy
 * rebuilt from an instance record. Server lists come in through the Set methods, which replace a
 * whole map, or through Add and Update, which merge into it; each of these raises Change so
 * listeners can read the data again. Add joins the incoming records onto the current map and
 * rebuilds it, and that rebuild throws if an id is already present, so Update removes the incoming
 * ids first. Readers use the Get and Is queries, which return null, 0 or false for an id with no
 * data and combine stored records with the instance level configuration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using view;
namespace LittleEmpire2.GameLogic.DataSystem
{
    /// <summary>
    /// Base for data systems: it holds the id given at construction and an active flag that only
    /// the Active and DeActive hooks change, while Release and Update are empty hooks for
    /// subclasses.
    /// </summary>
    public abstract class DataSys
    {
        protected int id;
        protected bool active;
        public DataSys(int id)
        {
            this.id = id;
        }

        public int ID
        {
            get { return id; }
        }

        public bool IsActive
        {
            get { return active; }
        }

        public virtual void Release()
        {

        }

        public virtual void Update()
        {
            
        }

        internal virtual void Active()
        {
            active = true;
        }

        internal virtual void DeActive()
        {
            active = false;
        }
    }

    /// <summary>
    /// 深渊数据系统，主要用于处理服务器传来的深渊数据，以及其他模块通过该系统获取深渊数据
    /// </summary>
    public class DataSysAbyss : DataSys
    {
        public event Action<DataSysAbyss> Change;

        /// <summary>
        /// Invokes Change only when a handler is attached, so having no listeners is not an error.
        /// </summary>
        private void TriggerChangeEvent()
        {
            if(null != Change)
            { Change(this); }
        }

        //已通过的层
        private Dictionary<int, view.PBViewUserAbyssLevel> abyssLevels = new Dictionary<int, view.PBViewUserAbyssLevel>();
        //深渊副本数据，可计算出每个副本的当前状态与进度
        private Dictionary<int, view.PBViewUserAbyssInstance> abyssInstances = new Dictionary<int, view.PBViewUserAbyssInstance>();
        //通过特定深渊关卡的玩家的练度排行数据
        private Dictionary<int, view.PBViewAbyssInstanceRank> abyssRanks = new Dictionary<int, view.PBViewAbyssInstanceRank>();
        //深渊英雄血量和能量数据
        private Dictionary<int, view.PBViewCrusade.PBHero> heroDic = new Dictionary<int, view.PBViewCrusade.PBHero>();
        public DataSysAbyss(int id) : base(id)
        {
            
        }
        

        /// <summary>
        /// Rebuilds heroDic from heroHp, read as flat triples of gid, current hp and current
        /// energy, so Count must be a multiple of 3 and each gid must be unique, or Add throws.
        /// hpRate divides the hp by the max hp of the user's hero with that gid, so 500 of 1000
        /// gives 0.5, and energyRate divides by the first maxEnergy entry in that warrior's config.
        /// </summary>
        public void BuildAbysHeroData(view.PBViewUserAbyssInstance abyssView)
        {
            // Old entries are dropped first, so a hero that is not in this instance record has no
            // entry afterwards.
            heroDic.Clear();
            DataSysUser userSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            for (int i = 0; i < abyssView.heroHp.Count; i += 3)
            {
                view.PBViewCrusade.PBHero hero = new view.PBViewCrusade.PBHero();
                hero.gid = abyssView.heroHp[i];
                hero.hpRate = abyssView.heroHp[i + 1] / (float)LittleEmpire2.GameLogic.GameLogicUtil.GetHeroMaxHp(userSys.ViewUser.heroes.Find(e => { return e.gid == hero.gid; }));
                hero.energyRate = abyssView.heroHp[i + 2] / (float)App.Game.ConfigureMgr.GetWarriorConf(hero.gid).maxEnergy[0];
                hero.level = abyssView.heroHp[i + 1];
                hero.star = abyssView.heroHp[i + 2];
                heroDic.Add(hero.gid, hero);
            }
        }

        /// <summary>
        /// Returns null for any gid that the last BuildAbysHeroData call did not add.
        /// </summary>
        public view.PBViewCrusade.PBHero GetAbyssHeroData(int gid)
        {
            if (heroDic.ContainsKey(gid))
            {
                return heroDic[gid];
            }
            return null;
        }

        //一般用在首次请求深渊系统时
        public void SetAbyssLevels(List<view.PBViewUserAbyssLevel> levels)
        {
            //再次首次请求时，先清除历史数据
            abyssLevels.Clear();
            //拼接新数据
            abyssLevels = abyssLevels.Concat(levels.ToDictionary(e => e.levelId)).ToDictionary(e => e.Key, e => e.Value);
            //触发通知
            TriggerChangeEvent();
        }

        //一般用在首次请求深渊系统时
        public void SetAbyssInstances(List<view.PBViewUserAbyssInstance> instances)
        {
            //再次首次请求时，先清除历史数据
            abyssInstances.Clear();
            //拼接新数据
            abyssInstances = abyssInstances.Concat(instances.ToDictionary(e => e.instanceId)).ToDictionary(e => e.Key, e => e.Value);
            //触发通知
            TriggerChangeEvent();
        }

        //一般用在首次请求深渊系统时
        public void SetAbyssRanks(List<view.PBViewAbyssInstanceRank> ranks)
        {
            //再次首次请求时，先清除历史数据
            abyssRanks.Clear();
            //拼接新数据
            abyssRanks = abyssRanks.Concat(ranks.ToDictionary(e => e.levelId)).ToDictionary(e => e.Key, e => e.Value);
            //触发通知
            TriggerChangeEvent();
        }

        //一般请求深渊数据时如果有新解锁数据就调用这个方法
        public void AddAbyssLevels(List<view.PBViewUserAbyssLevel> levels)
        {
            //促成新新数据
            abyssLevels = abyssLevels.Concat(levels.ToDictionary(e => e.levelId)).ToDictionary(e => e.Key, e => e.Value);
            //触发通知
            TriggerChangeEvent();
        }

        //当深渊刷新某层数据时调用这个方法
        public void UpdateAbyssLevels(List<view.PBViewUserAbyssLevel> levels)
        {
            //先清除对应数据
            levels.ForEach(e => abyssLevels.Remove(e.levelId));
            //再重新加入刷新数据
            AddAbyssLevels(levels);
            //触发通知
            TriggerChangeEvent();
        }
        //一般请求深渊数据时如果有新解锁数据就调用这个方法
        public void AddAbyssInstances(List<view.PBViewUserAbyssInstance> instances)
        {
            //促成新新数据
            abyssInstances = abyssInstances.Concat(instances.ToDictionary(e => e.instanceId)).ToDictionary(e => e.Key, e => e.Value);
            //触发通知
            TriggerChangeEvent();
        }

        //当深渊刷新某层数据时调用这个方法
        public void UpdateAbyssInstances(List<view.PBViewUserAbyssInstance> instances)
        {
            //先清除对应数据
            instances.ForEach(e => abyssInstances.Remove(e.instanceId));
            //再重新加入刷新数据
            AddAbyssInstances(instances);
            //触发通知
            TriggerChangeEvent();
        }

        /// <summary>
        /// The lookups return null instead of throwing for unknown ids, and the star and pass-time
        /// helpers below turn that null into 0.
        /// </summary>
        public view.PBViewUserAbyssLevel GetLevelData(int levelID)
        {
            view.PBViewUserAbyssLevel data;
            return abyssLevels.TryGetValue(levelID, out data) ? data : null;
        }

        public view.PBViewUserAbyssInstance GetInstanceData(int instanceID)
        {
            view.PBViewUserAbyssInstance data;
            return abyssInstances.TryGetValue(instanceID, out data) ? data : null;
        }

        public view.PBViewAbyssInstanceRank GetLevelRank(int levelID)
        {
            view.PBViewAbyssInstanceRank data;
            return abyssRanks.TryGetValue(levelID, out data) ? data : null;
        }

        //返回指定深渊关卡玩家通关星数，没有则返回0
        public int GetLevelStar(int levelID)
        {
            view.PBViewUserAbyssLevel data = GetLevelData(levelID);
            return null == data ? 0 : data.star;
        }

        //返回指定深渊关卡玩家通关用时，没有则返回0
        public int GetLevelPassTime(int levelID)
        {
            view.PBViewUserAbyssLevel data = GetLevelData(levelID);
            return null == data ? 0 : data.passTime;
        }

        /// <summary>
        /// Scans every stored level and copies the ones whose instanceId matches into a new
        /// dictionary, so changes to the result leave abyssLevels alone; an instance with no passed
        /// levels gives an empty dictionary.
        /// </summary>
        public Dictionary<int, view.PBViewUserAbyssLevel> GetAllLevelData(int instanceID)
        {
            return abyssLevels.Where(e => e.Value.instanceId == instanceID).ToDictionary(e => e.Key, e => e.Value);
        }

        //是否全通+三星
        public bool IsChapterPassedWithFullStar(int instanceID)
        {
            // Walks the configured levels rather than the stored ones, so a level that was never
            // passed counts as not full; an instance with no configured levels returns true.
            var levelDic = App.Game.ConfigureMgr.AbyssInstanceConfigMgr.GetLevelConfigSetForInstance(instanceID);
            bool allFullStar = true;
            foreach (var level in levelDic)
            {
                view.PBViewUserAbyssLevel data = GetLevelData(level.Key);
                // Three stars is the full mark here, and the first level below it ends the scan.
                if (data == null || data.star < 3)
                {
                    allFullStar = false;
                    break;
                }
            }
            return allFullStar;
        }

        //获取某副本当前刷新到了哪层，没有刷新则为0
        public int GetCurrentLevelID(int instanceID)
        {
            // 0 is also the no-data value, so callers cannot tell a missing instance from one
            // whose levelId is 0.
            int levelId = 0;

            view.PBViewUserAbyssInstance data = GetInstanceData(instanceID);
            if (null != data)
            {
                levelId = data.levelId;
            }
            return levelId;
        }

        //返回每层的开启状态，没有该层数据则返回0
        public int GetCurrentInstanceStatus(int instanceID)
        {
            // 0 is returned when the instance has no record; any other value is the status stored
            // from the server.
            int status = 0;

            view.PBViewUserAbyssInstance data = GetInstanceData(instanceID);
            if (null != data)
            {
                status = data.status;
            }
            return status;
        }

        
        //获取某副本当前刷新到的层的结构体数据
        public view.PBViewUserAbyssLevel GetCurrentLevelData(int instanceID)
        {
            view.PBViewUserAbyssInstance instanceData = GetInstanceData(instanceID);
            // Takes two lookups: the instance record gives the current level id, which is then
            // looked up among passed levels, so the result is null when the instance is unknown
            // and also when its current level has no level record.
            return null == instanceData ? null : GetLevelData(instanceData.levelId);
        }


        //根据数据判断是否是当前副本的最后一层
        public bool IsCurrentLevelLastLevel(int instanceID)
        {
            // With no instance record the current id is 0, which matches only a configured level
            // id of 0.
            int currentLevelID = GetCurrentLevelID(instanceID);
            var levelDic = App.Game.ConfigureMgr.AbyssInstanceConfigMgr.GetLevelConfigSetForInstance(instanceID);
            if (levelDic.Count > 0)
            {
                // Last() takes the final entry in the config set's enumeration order, so the
                // result depends on how that set orders its levels.
                return (levelDic.Last().Value.LevelID == currentLevelID);
            }
            return false;
        }

        //返回当前副本未通关的层数
        public int GetUnfinishedLevelCount(int instanceID)
        {
            int currentLevelID = GetCurrentLevelID(instanceID);
            var levelDic = App.Game.ConfigureMgr.AbyssInstanceConfigMgr.GetLevelConfigSetForInstance(instanceID);
            // Counts configured levels with a higher id than the current one: with levels 101, 102
            // and 103 and current 102 the result is 1, and with no instance record (id 0) all
            // three count.
            return levelDic.Count(e => e.Value.LevelID > currentLevelID);
        }

    }

}
