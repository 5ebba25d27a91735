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
            OPEN_SERVER = 0,
            ACT_NORMAL = 1,
            ACTIVITY_TYPE_4_PLAYER_LVUP = 2,
            DAY_ACCUMULATE_PAY = 3,
            DISCOUNT_PURCHASE = 4,
            EMAIL_BIND = 5,
            EVERY_DAY_GIFT = 6,
            EVERY_DAY_RECRUIT = 7,
            EVERYDAYFREESHOP = 8,
            EXCHANGE_POINT_LIST = 9,
            FACEBOOK_SHARE = 10,
            FEE_CHIPS_ACTIVITY = 11,
            FEE_VIP_CHIPS_ACTIVITY = 12,
            GET_MOJO_FOR_SHARE = 13,
            GIFT_PACKAGE = 14,
            LVUP = 15,
            MANUAL_SHOOTER = 16,
            MONTH_LIFE_CARD = 17,
            NEW_LEVEL = 18,
            NEW_LOGIN = 19,
            RUSSIAN_FESTIVAL = 20,
            SIGN_IN_ACTIVITY = 21,
            WEEKEND_GUILD_LOVE_RECRUIT = 22,
            WEIBO_SHARE = 23,
            LOGIN = 24,
            SIGN_ACCUMULATED = 25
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
