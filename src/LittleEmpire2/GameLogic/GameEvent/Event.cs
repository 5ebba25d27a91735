/*
 * Defines the event objects passed through EventMgr. The base class carries the name that EventMgr
 * uses as the dispatch key, plus a delay in seconds. Subclasses add payload fields, and the
 * built-in ones fix their own name in the constructor. NorGameEvent and StringGameEvent take the
 * caller's name instead. Handlers receive the base Event and cast it back to the subclass they
 * expect.
 */
using System;
using LBE.Utils;

namespace LittleEmpire2.GameLogic.GameEvent {
    public abstract class Event {
        /// <summary>
        /// With a delay above 0, EventMgr parks the event and counts the delay down by frame time.
        /// With 0 or less, the event is queued for the next EventMgr.Update.
        /// </summary>
        public float delay = 0.0f;
        private string name;

        public Event(string name) {
            this.name = name;
        }

        public string Name {
            get { return name; }
        }
    }

    public class AutoRunEvent : Event {
        /// <summary>
        /// This static field hides the inherited Name property inside this class. Its value matches
        /// the handler that EventMgr's constructor registers, which casts the event to AutoRunEvent
        /// and calls Handler.
        /// </summary>
        public static readonly String Name = "AutoRun";   // event按名字注册
        public delegate void HandlerDelegate();

        /// <summary>
        /// Called by EventMgr's built-in AutoRun handler; a null Handler makes that call throw
        /// NullReferenceException.
        /// </summary>
        public HandlerDelegate Handler;

        public AutoRunEvent(HandlerDelegate Handler) : base(Name) {
            this.Handler = Handler;
        }
    }

    public class NorGameEvent : Event {
        public NorGameEvent(string name) : base(name) {
        }
    }

    public class StringGameEvent : Event {
        public string Param;

        public StringGameEvent(string name, string param) : base(name) {
            this.Param = param;
        }
    }

    // 发兵事件
    /// <summary>
    /// 士兵在城堡完成招募发射的事件
    /// 招募兵的Game Object会读取HarvestSoldierEvent事件进行相应的响应操作
    /// </summary>
    public class HarvestSoldierEvent : Event {
        public int type;    //类型（军营1，兵工厂2，城堡3）
        public int count;
        public long buildingKey;
        /// <summary>
        /// Not set by the constructor, so it stays false unless the sender sets it.
        /// </summary>
        public bool waitStart = false;

        public HarvestSoldierEvent(int type, int count, long buildingKey) : base("HarvestSoldier") {
            this.type = type;
            this.count = count;
            this.buildingKey = buildingKey;
        }
    }

    /// <summary>
    /// 士兵到达居住建筑触发的事件
    /// </summary>
    public class ArriveHomeEvent : Event {
        public int type;    //类型（军营1，兵工厂2，城堡3）
        public long homeKey;

        public ArriveHomeEvent(int type, long homeKey) : base("ArriveHome") {
            this.type = type;
            this.homeKey = homeKey;
        }
    }

    /// <summary>
    /// 士兵在指定位置生成后进到列队中触发该事件，表示开发进行中
    /// </summary>
    public class SoldierGoEvent : Event {
        public bool success = false;
        public long buildingKey;

        public SoldierGoEvent(long buildingKey, bool success) : base("SoldierGo") {
            this.buildingKey = buildingKey;
            this.success = success;
        }
    }

    /// <summary>
    /// 显示建筑上切磋指示
    /// </summary>
    public class ShowBuildingIndicatorEvent : Event {
        public long buildingId;
        public int index;
        public bool show;

        /// <summary>
        /// index defaults to 0 when the caller omits it.
        /// </summary>
        public ShowBuildingIndicatorEvent(long buildingId, bool show, int index = 0) : base("ShowBuildingIndicator") {
            this.buildingId = buildingId;
            this.index = index;
            this.show = show;
        }
    }

    /// <summary>
    /// 显示建筑上切磋指示
    /// </summary>
    public class ShowBuildingIndicatorByTypeEvent : Event {
        public int buildingGId;
        public int index;
        public bool show;

        public ShowBuildingIndicatorByTypeEvent(int buildingGId, bool show, int index = 0) : base("ShowBuildingIndicatorByType") {
            this.buildingGId = buildingGId;
            this.index = index;
            this.show = show;
        }
    }
}
