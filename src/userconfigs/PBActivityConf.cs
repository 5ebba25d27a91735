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
            ACT_NORMAL = 0,
            ACTIVITY_TYPE_4_PLAYER_LVUP = 1,
            DAY_ACCUMULATE_PAY = 2,
            DISCOUNT_PURCHASE = 3,
            EMAIL_BIND = 4,
            EVERY_DAY_GIFT = 5,
            EVERY_DAY_RECRUIT = 6,
            EVERYDAYFREESHOP = 7,
            FACEBOOK_SHARE = 8,
            FEE_CHIPS_ACTIVITY = 9,
            FEE_VIP_CHIPS_ACTIVITY = 10,
            GET_MOJO_FOR_SHARE = 11,
            GIFT_PACKAGE = 12,
            LVUP = 13,
            MANUAL_SHOOTER = 14,
            MONTH_LIFE_CARD = 15,
            NEW_LEVEL = 16,
            NEW_LOGIN = 17,
            OPEN_SERVER = 18,
            RUSSIAN_FESTIVAL = 19,
            SIGN_IN_ACTIVITY = 20,
            WEEKEND_GUILD_LOVE_RECRUIT = 21,
            WEIBO_SHARE = 22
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
