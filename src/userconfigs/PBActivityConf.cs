using System.Collections.Generic;
using ProtoBuf;

namespace userconfigs
{
    [ProtoContract]
    public class PBActivityConf
    {
        [ProtoMember(1)] public long endTime { get; set; }
        [ProtoMember(2)] public long endViewTime { get; set; }
        [ProtoMember(3)] public string icon { get; set; }
        [ProtoMember(4)] public int id { get; set; }
        [ProtoMember(5)] public List<PBActivityConf.PBEntry> l10nDescMap { get; set; } = new List<PBActivityConf.PBEntry>();
        [ProtoMember(6)] public List<PBActivityConf.PBEntry> l10nTitleMap { get; set; } = new List<PBActivityConf.PBEntry>();
        [ProtoMember(7)] public List<PBActivityRuleConf> rules { get; set; } = new List<PBActivityRuleConf>();
        [ProtoMember(8)] public int type { get; set; }

        public enum PBActivityType
        {
            OPEN_SERVER = 1001,
            LOGIN = 1002,
            NEW_LEVEL = 1003,
            EXCHANGE_POINT_LIST = 1008,
            FIRST_BUY = 1009,
            SIGN_ACCUMULATED = 1023,
            VIP_SIGN_ACCUMULATED = 1024,
            EMAIL_BIND = 1025,
            ACT_NORMAL = 1026,
            ACTIVITY_TYPE_4_PLAYER_LVUP = 1027,
            DAY_ACCUMULATE_PAY = 1028,
            DISCOUNT_PURCHASE = 1029,
            EVERY_DAY_GIFT = 1030,
            EVERY_DAY_RECRUIT = 1031,
            EVERYDAYFREESHOP = 1032,
            FACEBOOK_SHARE = 1033,
            FEE_CHIPS_ACTIVITY = 1034,
            FEE_VIP_CHIPS_ACTIVITY = 1035,
            GET_MOJO_FOR_SHARE = 1036,
            GIFT_PACKAGE = 1037,
            LVUP = 1038,
            MANUAL_SHOOTER = 1039,
            MONTH_LIFE_CARD = 1040,
            NEW_LOGIN = 1041,
            RUSSIAN_FESTIVAL = 1042,
            SIGN_IN_ACTIVITY = 1043,
            WEEKEND_GUILD_LOVE_RECRUIT = 1044,
            WEIBO_SHARE = 1045
        }

        [ProtoContract]
        public class PBEntry
        {
            [ProtoMember(1)] public string key { get; set; }
            [ProtoMember(2)] public string value { get; set; }
        }

        public enum PBShareStatus
        {
            SHARED = 0
        }
    }

    public sealed class PBActivityConfSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBActivityConf> { }
    public sealed class PBActivityConfPBActivityTypeSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBActivityConf.PBActivityType> { }
    public sealed class PBActivityConfPBEntrySerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBActivityConf.PBEntry> { }
}
