/*
 * Message types that the views fill and hand to GUIMsgMgr.SendMsg. The base constructor hashes the
 * name into ID, which picks the handler list. The name is also what an active newbie guide arrow
 * is matched against. Each payload is a public field that the sender sets after construction. A
 * handler gets a plain GUIMsg, so it must cast it to the matching type before reading those
 * fields.
 */
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.LogicObjs;

namespace LittleEmpire2.GameLogic.UI
{
    // The messages the views send to the frames with data of their own. Each is sent under the
    // name of its class, which is the name the frame registers its handler under.

    public class AccountLoginMsg : GUIMsg
    {
        /// <summary>
        /// Both fields start null; the constructor sets only the name, so the sender must fill them
        /// before SendMsg.
        /// </summary>
        public string account;
        public string password;
        public AccountLoginMsg(string name) : base(name) { }
    }

    /// <summary>
    /// Fields the sender leaves unset stay null or 0, and a handler cannot tell an unset long1 from
    /// a real 0.
    /// </summary>
    public class IntStringParamsMsg : GUIMsg
    {
        public string string1;
        public string string2;
        public string string3;
        public long long1;
        public IntStringParamsMsg(string name) : base(name) { }
    }

    public class GUIAutoSpellMsg : GUIMsg
    {
        /// <summary>
        /// Unlike every other message here, this name is fixed, so each GUIAutoSpellMsg carries the
        /// hash of this string, and its handler must register under that same hash.
        /// </summary>
        public const string name = "GUIAutoSpellMsg";
        public bool AutoSpell;
        public GUIAutoSpellMsg(bool autoSpell) : base(name)
        {
            AutoSpell = autoSpell;
        }
    }

    /// <summary>
    /// TaskDetailMsg and TaskLinkClkMsg have the same shape, so only the name they are sent under
    /// tells them apart.
    /// </summary>
    public class TaskDetailMsg : GUIMsg
    {
        public TaskInfo Info;
        public TaskDetailMsg(string name) : base(name) { }
    }

    public class TaskLinkClkMsg : GUIMsg
    {
        public TaskInfo Info;
        public TaskLinkClkMsg(string name) : base(name) { }
    }

    /// <summary>
    /// Same payload type as SoldierItemInfoMsg; which handler list runs depends only on the name
    /// hash.
    /// </summary>
    public class SoldierItemMsg : GUIMsg
    {
        public SoldierRecruitmentInfo Info;
        public SoldierItemMsg(string name) : base(name) { }
    }

    public class SoldierItemInfoMsg : GUIMsg
    {
        public SoldierRecruitmentInfo Info;
        public SoldierItemInfoMsg(string name) : base(name) { }
    }

    public class RecruitmentItemMsg : GUIMsg
    {
        public SoldierProduceInfo Info;
        public RecruitmentItemMsg(string name) : base(name) { }
    }

    public class SoldierUpgradeItemInfoMsg : GUIMsg
    {
        public SoldierUpgradeInfo Info;
        public SoldierUpgradeItemInfoMsg(string name) : base(name) { }
    }

    public class ScienceUpgradeItemInfoMsg : GUIMsg
    {
        public ScienceUpgradeInfo Info;
        public ScienceUpgradeItemInfoMsg(string name) : base(name) { }
    }

    public class PvpWithOtherMsg : GUIMsg
    {
        public BattleItemInfo Item;
        public PvpWithOtherMsg(string name) : base(name) { }
    }

    public class ViewHerosMsg : GUIMsg
    {
        public TopListItemInfo Item;
        public ViewHerosMsg(string name) : base(name) { }
    }

    public class FriendInfoMsg : GUIMsg
    {
        public FriendInfo Info;
        public FriendInfoMsg(string name) : base(name) { }
    }

    public class AroundPlayerInfoMsg : GUIMsg
    {
        public AroundPlayerInfo Info;
        public AroundPlayerInfoMsg(string name) : base(name) { }
    }

    public class InviteUserInfoMsg : GUIMsg
    {
        public InviteUserInfo Info;
        public InviteUserInfoMsg(string name) : base(name) { }
    }

    /// <summary>
    /// Id is a long here, while BuyShopItemMsg uses int ids.
    /// </summary>
    public class FriendSentPowerMsg : GUIMsg
    {
        public long Id;
        public FriendSentPowerMsg(string name) : base(name) { }
    }

    /// <summary>
    /// Carries two ids, both defaulting to 0 until the sender sets them.
    /// </summary>
    public class FriendGetPowerMsg : GUIMsg
    {
        public long Id;
        public long GiftId;
        public FriendGetPowerMsg(string name) : base(name) { }
    }

    public class DelRequestMsg : GUIMsg
    {
        public long Id;
        public DelRequestMsg(string name) : base(name) { }
    }

    /// <summary>
    /// HarvestMsg and HarvestSelectMsg both carry a LogicObj and differ only in the name they are
    /// sent under.
    /// </summary>
    public class HarvestMsg : GUIMsg
    {
        public LogicObj Building;
        public HarvestMsg(string name) : base(name) { }
    }

    public class HarvestSelectMsg : GUIMsg
    {
        public LogicObj Building;
        public HarvestSelectMsg(string name) : base(name) { }
    }

    public class DeleteBoxItemMsg : GUIMsg
    {
        public LogicObj Obj;
        public DeleteBoxItemMsg(string name) : base(name) { }
    }

    public class CreateBuildingMsg : GUIMsg
    {
        public BuildingCreateInfo Info;
        public CreateBuildingMsg(string name) : base(name) { }
    }

    public class BuyShopItemMsg : GUIMsg
    {
        public int Id;
        public int Index;
        public BuyShopItemMsg(string name) : base(name) { }
    }

    /// <summary>
    /// BattleHeroItemMsg and HeroToFightMsg both carry a view.PBViewHero and differ only by name.
    /// </summary>
    public class BattleHeroItemMsg : GUIMsg
    {
        public view.PBViewHero Info;
        public BattleHeroItemMsg(string name) : base(name) { }
    }

    public class HeroToFightMsg : GUIMsg
    {
        public view.PBViewHero Info;
        public HeroToFightMsg(string name) : base(name) { }
    }

    /// <summary>
    /// Has no payload; the name, and so its hash, is the whole message.
    /// </summary>
    public class ClkHeroToBattleMsg : GUIMsg
    {
        public ClkHeroToBattleMsg(string name) : base(name) { }
    }

    public class ActiveHeroMsg : GUIMsg
    {
        public int HeroPos;
        public ActiveHeroMsg(string name) : base(name) { }
    }

    public class DragHeroToBattleMsg : GUIMsg
    {
        /// <summary>
        /// Left unset, ToRight is false.
        /// </summary>
        public bool ToRight;
        public DragHeroToBattleMsg(string name) : base(name) { }
    }
}
